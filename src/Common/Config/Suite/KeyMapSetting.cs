using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common.Config.Suite
{
    /// <summary>
    /// A key map: key gesture text mapped to command name.
    /// </summary>
    public class KeyMapSetting
    {
        /// <summary>
        /// Gets/sets the commands by key gesture.
        /// </summary>
        public Dictionary<string, string> Keys { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// Returns an indication if the map is empty or not.
        /// </summary>
        [JsonIgnore]
        public bool IsEmpty => Keys == null || Keys.Count == 0;
    }
}
