/*
 * Holds the language, symbol set, bone-conduction symbol line type and the default word-list type
 * for four tests. The language starts from the configured culture when the object is built. Every
 * property except TechnicalSupportURL stores through SetProperty. The attributes place them in
 * groups. They require Administrator for the language, SuperAdministrator for the symbol settings
 * and SuperUser for the word-list settings.
 */
using Common.Config.Attributes;
using Common.Interfaces.Enums;
using Common.Interfaces.Symbol;
using Common.SuiteTools;

namespace Common.Config.Suite
{
    /// <summary>
    /// Settings related to localization
    /// </summary>
    [AccessLevel(AccessLevel.Administrator)]
    public class LocalizationSettings : Settings, ISymbolManagerSettings
    {
        #region Variables
        private string m_language;
        private string m_symbolSet;
        private BcSymbolLineTypes m_bcSymbolLineType;
        private bool m_ignoreWordlistFileTypes;

        /// <summary>
        /// Defaults used until loaded or set otherwise: spondees for SRT, phrases for WR, and words
        /// for both MCL and UCL.
        /// </summary>
        private WordListType m_defaultSrtWordListType = WordListType.AudSpondees;
        private WordListType m_defaultWrWordListType = WordListType.AudPhrases;
        private WordListType m_defaultMclWordListType = WordListType.AudWords;
        private WordListType m_defaultUclWordListType = WordListType.AudWords;

        #endregion

        #region Construction
        public LocalizationSettings()
        {
            // This copies the culture once at construction, so later changes to the configured
            // culture do not reach this setting.
            m_language = SuiteProps.Configuration.Culture;
        }
        #endregion

        #region Properties

        [Group("Symbol_Group")]
        [View(ViewType.ComboBox)]
        [Label("Language_Desc")]
        [AccessLevel(AccessLevel.Administrator)]
        public string Language { get { return m_language; } set { SetProperty(value, ref m_language); } }

        [Group("Symbol_Group")]
        [Label("AudSymbolSet_Desc")]
        [AccessLevel(AccessLevel.SuperAdministrator)]
        public string SymbolSet { get { return m_symbolSet; } set { SetProperty(value, ref m_symbolSet); } }

        /// <summary>
        /// Only the value named "Default" is listed as available for selection.
        /// </summary>
        [Group("Symbol_Group")]
        [Label("SymbolSetBcLineType_Desc")]
        [AvailableValueNames("Default")]
        [AccessLevel(AccessLevel.SuperAdministrator)]
        public BcSymbolLineTypes BcSymbolLineType { get { return m_bcSymbolLineType; } set { SetProperty(value, ref m_bcSymbolLineType); } }

        [Group("Wordlist Types")]
        [AccessLevel(AccessLevel.SuperUser)]
        public bool IgnoreWordListFileTypes { get { return m_ignoreWordlistFileTypes; } set { SetProperty(value, ref m_ignoreWordlistFileTypes); } }

        [Group("Wordlist Types")]
        [AccessLevel(AccessLevel.SuperUser)]
        public WordListType DefaultSrtWordListType { get { return m_defaultSrtWordListType; } set { SetProperty(value, ref m_defaultSrtWordListType); } }

        [Group("Wordlist Types")]
        [AccessLevel(AccessLevel.SuperUser)]
        public WordListType DefaultWrWordListType { get { return m_defaultWrWordListType; } set { SetProperty(value, ref m_defaultWrWordListType); } }

        [Group("Wordlist Types")]
        [AccessLevel(AccessLevel.SuperUser)]
        public WordListType DefaultMclWordListType { get { return m_defaultMclWordListType; } set { SetProperty(value, ref m_defaultMclWordListType); } }

        [Group("Wordlist Types")]
        [AccessLevel(AccessLevel.SuperUser)]
        public WordListType DefaultUclWordListType { get { return m_defaultUclWordListType; } set { SetProperty(value, ref m_defaultUclWordListType); } }

        /// <summary>
        /// As an auto-property it bypasses SetProperty, so changing it raises no property-changed
        /// notification.
        /// </summary>
        [DoNotShow]
        public string TechnicalSupportURL
        { get; set; }
        #endregion

    }
}
