/*
 * Builds a list of speech banana definitions from the files ending in .sbc directly inside the
 * SpeechBanana folder of the configured data path, and picks one as selected. The display values
 * (overlay and phoneme colours, phoneme font size and weight, icon size) are plain fields that
 * raise change notifications through SetProperty. The collection and the selected object are
 * marked JsonIgnore. For JSON the selection is exposed only by file name, and that property's
 * setter looks the name up in the list, so the constructor's scan must fill the list first. Save
 * writes out each loaded definition.
 */
using Seldavex.MvvmTools.Collections;
using Seldavex.MvvmTools.Collections.Interfaces;
using Newtonsoft.Json;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace Common.Config.TestSettings.Aud.ToneAudiometry {
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "<Pending>")]
    public class SpeechBananaSettings : Settings {

        public const string DataFolder = "SpeechBanana";
        public const string DataFileExtension = ".sbc";

        private SpeechBananaSetting m_selectedSpeechBananaSetting;
        private readonly AsyncObservableCollection<SpeechBananaSetting> m_availableSpeechBananaSettings = new AsyncObservableCollection<SpeechBananaSetting>();
        /// <summary>
        /// ARGB with alpha 48 of 255 over black, so the default overlay is largely transparent.
        /// </summary>
        private Color m_color = Color.FromArgb(48, 0, 0, 0);
        private Color m_phonemeColor = Color.FromArgb(255, 0, 0, 80);
        private double m_phonemeFontSize = 12;
        private double m_commonSoundIconSize = 50;
        private FontWeight m_phonemeFontWeight = FontWeights.Normal;

        public SpeechBananaSettings() : base() {
            // When the folder is missing the list stays empty, and every selection step below
            // yields null.
            string dir = Path.Combine(global::Common.SuiteTools.SuiteProps.Configuration.DataPath, DataFolder);
            if (Directory.Exists(dir)) {
                foreach (string file in Directory.EnumerateFiles(dir, "*" + DataFileExtension)) {
                    m_availableSpeechBananaSettings.Add(new SpeechBananaSetting(file));
                }
            }

            // Selection order is a file whose Language matches the current culture, then one whose
            // Language starts with "en", then the first file found; the file-name setter below
            // falls back by Name "English" instead.
            m_selectedSpeechBananaSetting = m_availableSpeechBananaSettings.FirstOrDefault(s => global::Common.SuiteTools.CultureProps.IsLanguage(s.Language));

            if (m_selectedSpeechBananaSetting == null) {
                m_selectedSpeechBananaSetting = m_availableSpeechBananaSettings.FirstOrDefault(s => s.Language?.StartsWith("en") == true);
            }
            if (m_selectedSpeechBananaSetting == null) {
                m_selectedSpeechBananaSetting = m_availableSpeechBananaSettings.FirstOrDefault();
            }
        }

        public double CommonSoundIconSize { get => m_commonSoundIconSize; set => SetProperty(value, ref m_commonSoundIconSize); }

        public Color Color { get => m_color; set => SetProperty(value, ref m_color); }

        public Color PhonemeColor { get => m_phonemeColor; set => SetProperty(value, ref m_phonemeColor); }

        public double PhonemeFontSize { get => m_phonemeFontSize; set => SetProperty(value, ref m_phonemeFontSize); }
        public FontWeight PhonemeFontWeight { get => m_phonemeFontWeight; set => SetProperty(value, ref m_phonemeFontWeight); }

        [JsonIgnore]
        public IObservableCollection<SpeechBananaSetting> AvailableSpeechBananaSettings => m_availableSpeechBananaSettings;

        [JsonIgnore]
        public SpeechBananaSetting SelectedSpeechBananaSetting {
            get => m_selectedSpeechBananaSetting;
            set => SetProperty(value, ref m_selectedSpeechBananaSetting);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1721:Eigenschaftsnamen dürfen nicht mit Methodennamen übereinstimmen", Justification = "<Pending>")]
        public string SelectedSpeechBananaSettingFileName {
            get => m_selectedSpeechBananaSetting?.FileName;
            set {
                // A null or unknown file name, for example one whose file is no longer in the
                // folder, falls back to the setting named English, then to the first; with an
                // empty list the selection becomes null.
                SpeechBananaSetting setting = m_availableSpeechBananaSettings.FirstOrDefault(n => n.FileName == value);
                if (setting == null) {
                    setting = m_availableSpeechBananaSettings.FirstOrDefault(n => n.Name == "English")
                              ?? m_availableSpeechBananaSettings.FirstOrDefault();
                }
                this.SelectedSpeechBananaSetting = setting;
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1024:Verwenden Sie Eigenschaften, falls angemessen", Justification = "<Pending>")]
        public void Save() {
            // Saves every loaded setting, not only the selected one.
            foreach (SpeechBananaSetting setting in m_availableSpeechBananaSettings) {
                setting.Save(false);
            }
        }



    }
}
