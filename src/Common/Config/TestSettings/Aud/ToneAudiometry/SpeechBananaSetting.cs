/*
 * Represents one speech banana file. The constructor keeps the path and has JsonTools.Load fill
 * this object's properties from it, and Save writes the same object back to that path. FileName is
 * derived from the path and kept out of the JSON, and ToString shows the name.
 */
using Common.SuiteTools;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.IO;

namespace Common.Config.TestSettings.Aud.ToneAudiometry {
    /// <summary>
    /// One speech banana (.sbc file): the banana outline, its phonemes and common sounds.
    /// </summary>
    public class SpeechBananaSetting {

        private readonly string m_filePath;
        private string m_name;
        private string m_language;
        private List<TonePoint> m_banana = new List<TonePoint>();
        private List<PhonemePoint> m_phonemes = new List<PhonemePoint>();
        private List<CommonSoundPoint> m_commonSounds = new List<CommonSoundPoint>();

        public SpeechBananaSetting(string filePath) {
            m_filePath = filePath;
            // Field initializers have already run, so Load starts from empty lists and a set path.
            JsonTools.Load(this, filePath);
        }

        [JsonIgnore]
        public string FileName => Path.GetFileName(m_filePath);

        public string Name { get => m_name; set => m_name = value; }

        public string Language { get => m_language; set => m_language = value; }

        public List<TonePoint> Banana { get => m_banana; set => m_banana = value; }

        public List<PhonemePoint> Phonemes { get => m_phonemes; set => m_phonemes = value; }

        public List<CommonSoundPoint> CommonSounds { get => m_commonSounds; set => m_commonSounds = value; }

        public override string ToString() => m_name;

        public void Save(bool backup) {
            // A backup of true passes Flags.None, and false passes Flags.NoBackup.
            JsonTools.Save(this, m_filePath, backup ? JsonTools.Flags.None : JsonTools.Flags.NoBackup);
        }
    }
}
