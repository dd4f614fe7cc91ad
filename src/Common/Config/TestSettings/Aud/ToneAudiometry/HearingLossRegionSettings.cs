/*
 * Keeps a list of hearing loss region settings read from files in a data folder, tracks which one
 * is selected, and stores display options (descriptions, font size and weight). Load fills the
 * list and picks a default selection, preferring entries whose Language passes both the region and
 * the language checks and whose name contains the grade count. The file-name property lets a
 * stored file name restore the selection, falling back to well-known names. Save writes each
 * loaded setting back through its own Save.
 */
using Common.SuiteTools;
using Seldavex.MvvmTools.Collections;
using Seldavex.MvvmTools.Collections.Interfaces;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Linq;
using System.Windows;

namespace Common.Config.TestSettings.Aud.ToneAudiometry
{
    /// <inheritdoc />
    public class HearingLossRegionSettings : Settings
    {
        #region Static Fields

        #region Private Fields

        /// <summary>
        /// Matched as text inside setting names, so 5 matches any name containing the character
        /// "5".
        /// </summary>
        private const int DefaultGrades = 5;
        #region Public Fields
        public const string DataFolder = "HearingLoss";

        public const string DataFileExtension = ".hlc";
        #endregion
        #endregion
        #endregion

        #region Instance Fields

        #region Private Fields

        private HearingLossRegionSetting m_selectedHearingLossSetting;
        /// <summary>
        /// Kept in name order through AddSorted and emptied at the start of every Load.
        /// </summary>
        private readonly AsyncObservableCollection<HearingLossRegionSetting> m_availableHearingLossSettings = new AsyncObservableCollection<HearingLossRegionSetting>();
        private bool m_showDescriptions = true;
        private double m_fontSize = 20.0f;
        private FontWeight m_fontWeight = FontWeights.SemiBold;
        #endregion

        #region Public Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="HearingLossRegionSettings"/> class.
        /// </summary>
        public HearingLossRegionSettings() : this(null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HearingLossRegionSettings"/> class.
        /// </summary>
        /// <param name="rootDir">The root dir.</param>
        public HearingLossRegionSettings(String rootDir, int defaultGrades = DefaultGrades)
        {
            // Loading happens at construction; the parameterless constructor passes null, so the
            // configured data path is used.
            Load(rootDir, defaultGrades);
        }

        public void Load(String rootDir = null, int defaultGrades = DefaultGrades)
        {
            // With a null rootDir, the folder is DataPath combined with DataFolder.
            var dir = rootDir ??
                      Path.Combine(SuiteProps.Configuration.DataPath, DataFolder);
            // Clearing first means a repeated Load replaces the list instead of adding duplicates.
            m_availableHearingLossSettings.Clear();

            // If the folder does not exist, the list stays empty and the selection ends up null.
            if (Directory.Exists(dir))
            {
                foreach (var file in Directory.EnumerateFiles(dir, "*" + DataFileExtension))
                {
                    var hearingLossSetting = new HearingLossRegionSetting(file);
                    m_availableHearingLossSettings.AddSorted(hearingLossSetting, hl => hl.Name);
                }
            }
            // Where is deferred, so this filter runs again in each of the calls below.
            var hlSettings = m_availableHearingLossSettings.Where(n =>
                            !String.IsNullOrEmpty(n.Language) && CultureProps.IsRegion(n.Language) &&
                            CultureProps.IsLanguage(n.Language));
            HearingLossRegionSetting defaultSetting = null;
            if (hlSettings != null && hlSettings.Any())
            {
                // With defaultGrades 5, this takes the first filtered entry whose name contains
                // "5", otherwise the first filtered entry.
                defaultSetting = hlSettings?.FirstOrDefault(n => n.Name.Contains("" + defaultGrades)) ??
                             hlSettings?.FirstOrDefault();
            }
            // If no entry passes the language filter, the same grade match is tried over the whole
            // list, then simply the first entry.
            if (defaultSetting == null)
                defaultSetting = m_availableHearingLossSettings.FirstOrDefault(n => n.Name.Contains("" + defaultGrades));
            if (defaultSetting == null)
                defaultSetting = m_availableHearingLossSettings.FirstOrDefault();
            SelectedHearingLossRegionSetting = defaultSetting;
        }
        #endregion
        #endregion

        #region Public Properties
        /// <summary>
        /// Excluded from JSON; the selection is persisted through
        /// SelectedHearingLossRegionsFileName.
        /// </summary>
        [JsonIgnore]
        public HearingLossRegionSetting SelectedHearingLossRegionSetting
        {
            get => m_selectedHearingLossSetting;
            set => SetProperty(value, ref m_selectedHearingLossSetting);
        }
        [JsonIgnore]
        public IObservableCollection<HearingLossRegionSetting> AvailableHearingLossRegionSettings =>
            m_availableHearingLossSettings;

        /// <summary>
        /// Reads null when nothing is selected.
        /// </summary>
        public String SelectedHearingLossRegionsFileName
        {
            get => m_selectedHearingLossSetting?.FileName;
            set
            {
                // A null or unknown file name falls back to the entry named "Default", then
                // "English", then the first entry, and gives null when the list is empty.
                var hlr = m_availableHearingLossSettings.FirstOrDefault(n =>
                n.FileName == value);
                if (hlr == null)
                    hlr = m_availableHearingLossSettings.FirstOrDefault(n => n.Name == "Default") ??
                           m_availableHearingLossSettings.FirstOrDefault(n => n.Name == "English") ??
                           m_availableHearingLossSettings.FirstOrDefault();
                SelectedHearingLossRegionSetting = hlr;
            }
        }

        public Boolean ShowDescriptions
        {
            get => m_showDescriptions;
            set => SetProperty(value, ref m_showDescriptions);
        }

        public Double FontSize
        {
            get => m_fontSize;
            set => SetProperty(value, ref m_fontSize);
        }

        public FontWeight FontWeight
        {
            get => m_fontWeight;
            set => SetProperty(value, ref m_fontWeight);
        }

        #endregion
        #region Public Methods
        public void Save()
        {
            foreach (var hlr in m_availableHearingLossSettings)
            {
                // Settings are written in the list's name order.
                hlr.Save(false);
            }
        }
        #endregion
    }
}
