/*
 * Holds an on/off flag, off by default, and an integer Level that starts at 70. Both setters pass
 * values to the base SetProperty without range checks.
 */
using Newtonsoft.Json;

namespace Common.Config.TestSettings.Rem.Common
{
    public class ProbeMonitorSettings : Settings
    {
        private bool m_isEnabled;

        public bool IsEnabled
        {
            get { return m_isEnabled; }
            set { SetProperty(value, ref m_isEnabled); }
        }

        private int m_level = 70;
        public int Level
        {
            get { return m_level; }
            set { SetProperty(value, ref m_level); }
        }
    }
}
