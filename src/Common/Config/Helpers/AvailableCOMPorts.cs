/*
 * Lists the serial ports present on the machine as a setting's available values and looks ports up
 * in that list. GetValues takes the port names from SerialPort and sorts them. Unless short names
 * are asked for, it then replaces each name with the caption WMI reports for the device with the
 * same ID. COMValues and Values share one cache that is filled on first read, and Find, Contains
 * and Any all read through it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Management;
using Common.Config.Attributes;

namespace Common.Config.Helpers
{
    public partial class AvailableCOMPorts : IAvailableValues
    {
        protected IList<string> m_values;
        private readonly bool m_shortNames;

        public AvailableCOMPorts()
        { }

        public AvailableCOMPorts(bool shortNames)
        {
            m_shortNames = shortNames;
        }

        public IList<string> GetValues(bool shortNames)
        {
            string[] ports;

            try
            {
                ports = System.IO.Ports.SerialPort.GetPortNames();

                // No ports, or a null array, gives null rather than an empty list. Any exception
                // from the port query gives null as well.
                if (ports == null || ports.Length == 0)
                    return null;

                // The sort is by text, so COM10 comes before COM2.
                System.Array.Sort(ports);

                if (shortNames)
                    return ports.ToList();
            }
            catch (System.Exception)
            {
                return null;
            }

            try
            {
                // The WMI lookup is best effort: a failure here, or for a single port, leaves the
                // plain names in place.
                using (var searcher = new ManagementObjectSearcher("SELECT * FROM WIN32_SerialPort"))
                {
                    using var results = searcher.Get();
                    var objs = results?.Cast<ManagementBaseObject>().ToList();

                    if (objs != null)
                        for (int i = 0; i < ports.Length; ++i)
                        {
                            try
                            {
                                // An entry is matched by a DeviceID equal to its port name. For
                                // example, a device with DeviceID COM3 gives its Caption to the
                                // COM3 entry, and ports with no match keep their name.
                                var obj = objs.FirstOrDefault(p => p["DeviceID"].ToString() == ports[i]);

                                if (obj != null)
                                    ports[i] = obj["Caption"].ToString();
                            }
                            catch
                            {
                                // ignore
                            }
                        }
                    // The WMI objects are disposed only after their captions have been copied out
                    // as strings.
                    objs?.ForEach(o => o.Dispose());

                }
            }
            catch
            {
                // ignore
            }

            return ports?.ToList();
        }

        /// <summary>
        /// A null result is not cached, so the port query runs again on the next read.
        /// </summary>
        public IList<string> COMValues => m_values ?? (m_values = GetValues(m_shortNames));

        public virtual IEnumerable<object> Values => m_values ?? (m_values = GetValues(m_shortNames));

        /// <summary>
        /// Returns the matching list entry rather than the argument, or null when the name is empty
        /// or no ports are known. Strict mode compares whole strings ignoring case; otherwise both
        /// sides go through GetUncName before the case-insensitive compare.
        /// </summary>
        public string Find(string portName, bool strict = false)
        {
            if (string.IsNullOrEmpty(portName) || Values == null || !Values.Any())
                return null;

            if(strict)
                return Values.FirstOrDefault(o => portName.Equals(o as string, System.StringComparison.InvariantCultureIgnoreCase)) as string;

            string uncName = GetUncName(portName);
            return Values.FirstOrDefault(o => GetUncName(o as string).Equals(uncName, System.StringComparison.InvariantCultureIgnoreCase)) as string;
        }

        public bool Contains(string portName, bool strict = false)
        {
            return Find(portName, strict) != null;
        }

        /// <summary>
        /// Reading COMValues fills the cache if needed, and a null list counts as no ports.
        /// </summary>
        public bool Any()
        {
            var values = COMValues;
            return values != null && values.Any();
        }
    }
}
