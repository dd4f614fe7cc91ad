/*
 * Stores a port name and a baud rate, with the same choice lists as GSI39Settings but without
 * parity or XOn/XOff. Both values are written through the base SetProperty.
 */
using Common.Config.Attributes;
using Common.Interfaces.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Localization;

namespace Common.Config.TestSettings.Impedance
{
    [SettingFlags(ModuleId.Impedance, Interfaces.Setup.SettingFlags.TopSetting)]
    public class MT10Settings : RootSettings
    {
        private string m_portName;
        /// <summary>
        /// Defaults to 115200. The setter accepts any int, not only the listed rates.
        /// </summary>
        private int m_baudRate = 115200;

        [Label("Comport_Desc"), AvailableValuesResolver(null, "Common.Config.Helpers.AvailableCOMPorts", "Settings.dll"), View(ViewType.ComboBox), Group("GSI39_Group")]
        public string PortName
        {
            get { return m_portName; }
            set { SetProperty(value, ref m_portName); }
        }

        [Label("BaudRate_Desc"), AvailableValuesList(115200, 57600, 38400, 19200, 9600, 4800), View(ViewType.ComboBox), Group("GSI39_Group")]
        public int BaudRate
        {
            get { return m_baudRate; }
            set { SetProperty(value, ref m_baudRate); }
        }
    }
}
