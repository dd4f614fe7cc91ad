/*
 * A device name and id pair; VoSettings keeps one for the main device and one for the secondary
 * device.
 */
using Seldavex.MvvmTools.Helpers.Implementations;

namespace Common.Config.TestSettings.Vo
{
    public class VoDeviceSetting : PropertyChangeHelper
    {
        private string m_name;
        private string m_id;

        public string Name
        {
            get => m_name;
            set => SetProperty(value, ref m_name);
        }
        public string Id
        {
            get => m_id;
            set => SetProperty(value, ref m_id);
        }
    }
}
