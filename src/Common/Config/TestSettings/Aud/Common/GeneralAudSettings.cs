/*
 * Holds one flag, BroadbandEqEnabled, on top of Settings; its setter passes the backing field to
 * the base SetProperty rather than assigning it directly.
 */
namespace Common.Config.TestSettings.Aud.Common
{
    public class GeneralAudSettings : Settings
    {
        #region Members

        private bool m_broadbandEqEnabled;

        #endregion

        #region Properties

        /// <summary>
        /// Whether speech may be equalised (see <see cref="GeneralSpeechSettings.SpeechEqType"/>)
        /// </summary>
        public bool BroadbandEqEnabled
        {
            get => m_broadbandEqEnabled;
            set => SetProperty(value, ref m_broadbandEqEnabled);
        }

        #endregion
    }
}
