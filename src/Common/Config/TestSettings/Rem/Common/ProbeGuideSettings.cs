/*
 * Holds two flags written through the base SetProperty: AutoStop, which starts true, and
 * AutoSwitchEars, which starts false. Neither property carries display attributes.
 */
using Newtonsoft.Json;

namespace Common.Config.TestSettings.Rem.Common
{
    public class ProbeGuideSettings : Settings
    {
        private bool m_autoStop = true;
        private bool m_autoSwitchEars;

        public bool AutoStop
        {
            get { return m_autoStop; }
            set { SetProperty(value, ref m_autoStop); }
        }

        public bool AutoSwitchEars
        {
            get { return m_autoSwitchEars; }
            set { SetProperty(value, ref m_autoSwitchEars); }
        }
    }
}
