/*
 * Holds the audiometry module's sub-settings in one root object and creates each one with defaults
 * on first read if none was assigned. It also keeps the sub-settings that refer to each other
 * linked. The constructor and the setters of the four sub-settings involved in linking call Join,
 * so replacing one of them never leaves another holding the old instance. The other setters only
 * store the value, because Join reads none of them.
 */
using Common.Config.Attributes;
using Common.Config.TestSettings.Aud.Common;
using Common.Config.TestSettings.Aud.SpeechRecognition;
using Common.Config.TestSettings.Aud.ToneAudiometry;
using Common.Config.TestSettings.Aud.WordRecognition;
using Common.Interfaces.Enums;
using Common.Interfaces.Setup;

namespace Common.Config.TestSettings.Aud
{
    /// <summary>
    /// Root settings of the audiometry module.
    /// </summary>
    [UserSpecific]
    [SettingFlags(ModuleId.Aud, SettingFlags.TopSetting)]
    public class AudSettings : RootSettings
    {
        /// <summary>
        /// These fields stay null until their property is read or assigned, and each getter then
        /// substitutes a new default instance, so the properties never return null.
        /// </summary>
        private GeneralAudSettings m_generalAudSettings;
        private GeneralSpeechSettings m_generalSpeechSettings;
        private AudiometryViewSettings m_audiometryViewSettings;
        private SpeechRecognitionSettings m_speechRecognitionSettings;
        private WordRecognitionSettings m_wordRecognitionSettings;
        private AutoAudiometrySettings m_autoAudiometrySettings;
        private AblbSettings m_ablbSettings;
        private ActSettings m_actSettings;
        private TransducerSettings m_transducerSettings;
        private TinnitusSettings m_tinnitusSettings;
        private SpeechBananaSettings m_speechBananaSettings;
        private HearingLossRegionSettings m_hearingLossRegionSettings;

        public AudSettings()
        {
            // Linking at construction means the links exist even if no setter ever runs. Because
            // Join reads through the getters, this also creates default instances for every
            // sub-setting it touches.
            Join();
        }

        public GeneralAudSettings GeneralAudSettings
        {
            get => m_generalAudSettings ??= new GeneralAudSettings();
            // If null is assigned, it is stored, but Join then reads through the getter, which
            // creates a fresh default, and GeneralSpeechSettings is linked to that default.
            set { m_generalAudSettings = value; Join(); }
        }

        public GeneralSpeechSettings GeneralSpeechSettings
        {
            get => m_generalSpeechSettings ??= new GeneralSpeechSettings();
            // Re-joining gives the new instance the current GeneralAudSettings and passes its
            // NormCurveSettings on to SpeechRecognitionSettings, which would otherwise keep the
            // old norm curves.
            set { m_generalSpeechSettings = value; Join(); }
        }

        public AudiometryViewSettings AudiometryViewSettings
        {
            get => m_audiometryViewSettings ??= new AudiometryViewSettings();
            // The new view instance gets its back-reference to this root only through Join.
            set { m_audiometryViewSettings = value; Join(); }
        }

        public SpeechRecognitionSettings SpeechRecognitionSettings
        {
            get => m_speechRecognitionSettings ??= new SpeechRecognitionSettings();
            set { m_speechRecognitionSettings = value; Join(); }
        }

        public WordRecognitionSettings WordRecognitionSettings
        {
            get => m_wordRecognitionSettings ??= new WordRecognitionSettings();
            // This is a plain store, because Join never reads this or any later sub-setting.
            set => m_wordRecognitionSettings = value;
        }

        public AutoAudiometrySettings AutoAudiometrySettings
        {
            get => m_autoAudiometrySettings ??= new AutoAudiometrySettings();
            set => m_autoAudiometrySettings = value;
        }

        public AblbSettings AblbSettings
        {
            get => m_ablbSettings ??= new AblbSettings();
            set => m_ablbSettings = value;
        }

        public ActSettings ActSettings
        {
            get => m_actSettings ??= new ActSettings();
            set => m_actSettings = value;
        }

        public TransducerSettings TransducerSettings
        {
            get => m_transducerSettings ??= new TransducerSettings();
            set => m_transducerSettings = value;
        }

        public TinnitusSettings TinnitusSettings
        {
            get => m_tinnitusSettings ??= new TinnitusSettings();
            set => m_tinnitusSettings = value;
        }

        public SpeechBananaSettings SpeechBananaSettings
        {
            get => m_speechBananaSettings ??= new SpeechBananaSettings();
            set => m_speechBananaSettings = value;
        }

        public HearingLossRegionSettings HearingLossRegionSettings
        {
            get => m_hearingLossRegionSettings ??= new HearingLossRegionSettings();
            set => m_hearingLossRegionSettings = value;
        }

        /// <summary>
        /// Joins the sub-settings that read each other; called again whenever one of them is replaced
        /// (the settings manager deserializes by replacing them).
        /// </summary>
        private void Join()
        {
            AudiometryViewSettings.m_audSettings = this;
            GeneralSpeechSettings.GeneralAudSettings = GeneralAudSettings;
            // This reads GeneralSpeechSettings after it has been linked. The link is refreshed
            // only by the constructor and the four re-joining setters.
            SpeechRecognitionSettings.SpeechNormSettings = GeneralSpeechSettings.NormCurveSettings;
        }
    }
}
