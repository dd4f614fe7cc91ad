/*
 * Holds three view options reached through the lazily created TympSettings property of
 * ImpSettings. The class derives from Settings rather than RootSettings.
 */
using Common.Config.Attributes;
using Newtonsoft.Json;
using Localization;

namespace Common.Config.TestSettings.Impedance
{
    public class TympSettings : Settings
    {
        /// <summary>
        /// This field has no initializer, so ScaleFactor starts at the enum's zero value. ShowNorm
        /// starts true and ReverseReflexGraph starts false.
        /// </summary>
        private TympScaleFactor m_scaleFactor;
        private bool m_showNorm = true;
        private bool m_reverseReflexGraph;

        [Label("ScaleFactor_Desc"), View(ViewType.ComboBox), Group("View_Group")]
        public TympScaleFactor ScaleFactor
        {
            get { return m_scaleFactor; }
            set { SetProperty(value, ref m_scaleFactor); }
        }

        [Label("ShowNorm_Desc"), Group("View_Group")]
        public bool ShowNorm
        {
            get { return m_showNorm; }
            set { SetProperty(value, ref m_showNorm); }
        }

        [Label("ReverseReflexGraph_Desc"), Group("View_Group")]
        public bool ReverseReflexGraph
        {
            get { return m_reverseReflexGraph; }
            set { SetProperty(value, ref m_reverseReflexGraph); }
        }
    }
}
