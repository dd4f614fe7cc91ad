/*
 * Stores the port, baud rate, parity and XOn/XOff options, each written through the base
 * SetProperty and grouped under GSI39_Group.
 */
using Common.Config.Attributes;
using Common.Interfaces.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Localization;

namespace Common.Config.TestSettings.Impedance
{
    [SettingFlags(ModuleId.Impedance, Interfaces.Setup.SettingFlags.TopSetting)]
    public class GSI39Settings : RootSettings
    {
        private string m_portName;
        /// <summary>
        /// Defaults to 115200, the first of the offered rates. The setter does not check values
        /// against that list, so any int assigned in code or loaded from storage is kept.
        /// </summary>
        private int m_baudRate = 115200;
        private Parity m_parity = Parity.Eight_Bits_No_Parity;
        private bool m_xOn_xOff;

        /// <summary>
        /// The port choices come from a resolver named by a type string and an assembly file name.
        /// The compiler does not check these strings, so renaming that type or assembly is not
        /// caught at build time.
        /// </summary>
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

        [Label("Parity_Desc"), AvailableValuesList(Parity.Eight_Bits_No_Parity, Parity.Seven_Bits_Eveb_Parity, Parity.Seven_Bits_Odd_Parity, Parity.Seven_Bits_SPC_Parity), Group("GSI39_Group")]
        public Parity Parity
        {
            get { return m_parity; }
            set { SetProperty(value, ref m_parity); }
        }

        [Label("XOnXOff_Desc"), Group("GSI39_Group")]
        public bool XOnXOff
        {
            get { return m_xOn_xOff; }
            set { SetProperty(value, ref m_xOn_xOff); }
        }
    }
}
