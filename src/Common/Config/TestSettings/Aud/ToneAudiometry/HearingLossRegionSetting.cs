/*
 * Represents one hearing-loss region file. The constructor fixes the path and passes this instance
 * and the path to JsonTools.Load, and Save writes the instance back to that same path.
 */
using Common.SuiteTools;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.IO;

namespace Common.Config.TestSettings.Aud.ToneAudiometry
{
    /// <summary>
    /// One set of hearing-loss regions (.hlc file). Only the name and language are modelled;
    /// the region data is kept as read and written back on save.
    /// </summary>
    public class HearingLossRegionSetting
    {
        #region Private Fields

        private readonly string m_filePath;
        private string m_name;
        private string m_language;

        /// <summary>
        /// While reading, Newtonsoft collects here every JSON member that matches no serialized
        /// member, and it writes them out again when serializing. This is how the unmodelled region
        /// data survives a load and save.
        /// </summary>
        [JsonExtensionData]
        private IDictionary<string, JToken> m_data = new Dictionary<string, JToken>();

        #endregion

        #region Public Constructors

        public HearingLossRegionSetting(string filePath)
        {
            m_filePath = filePath;
            JsonTools.Load(this, filePath);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The file name is derived from the path and is kept out of the JSON.
        /// </summary>
        [JsonIgnore]
        public string FileName => Path.GetFileName(m_filePath);

        public string Name
        {
            get => m_name;
            set => m_name = value;
        }

        public string Language
        {
            get => m_language;
            set => m_language = value;
        }

        #endregion

        #region Public Methods

        public override string ToString() => m_name;

        public void Save(bool backup)
        {
            // A backup value of true maps to Flags.None, and false maps to Flags.NoBackup.
            JsonTools.Save(this, m_filePath, backup ? JsonTools.Flags.None : JsonTools.Flags.NoBackup);
        }

        #endregion
    }
}
