using System.Text.RegularExpressions;

namespace Common.Config.Helpers
{
    public partial class AvailableCOMPorts
    {
        private static readonly Regex m_portRegex = new Regex(@"COM\d+", RegexOptions.IgnoreCase);

        /// <summary>
        /// Gets the comparable key of a port name or of a WMI caption, e.g. "COM3" for "Communications Port (COM3)".
        /// </summary>
        private static string GetUncName(string name)
        {
            // Takes the first COM followed by digits, so "com12" and "USB Serial (COM12)" both
            // give "COM12"; other names come back trimmed.
            var match = m_portRegex.Match(name);
            return match.Success ? match.Value.ToUpperInvariant() : name.Trim();
        }
    }
}
