/*
 * Holds speech-test presentation settings, and some of the values it exposes depend on other
 * objects. SpeechEqType reports None unless the attached GeneralAudSettings has broadband EQ
 * enabled. The class listens to that object so the displayed EQ type refreshes when that flag
 * changes. The microphone choice is kept per audiometer, keyed by the hardware id of whichever
 * device is currently resolved. The nested material and norm-curve settings are created on first
 * read, so callers never see them null.
 */
using Common.Config.Attributes;
using Common.Config.TestSettings.Aud.Speech;
using Common.Config.TestSettings.Common;
using Common.Interfaces.Core.Aud;
using Common.Interfaces.Enums;
using Common.Interfaces.Setup;
using Common.SuiteTools;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel;

namespace Common.Config.TestSettings.Aud.Common
{
    public class GeneralSpeechSettings : Settings
    {
        #region Members

        private SpeechMaterialSettings m_speechMaterialSettings;
        private SpeechNormCurveSettings m_speechNormSettings;
        private SpeechEqType m_speechEqType;
        private TestAudioMode m_testAudioMode;
        private GeneralAudSettings m_generalAudSettings;
        /// <summary>
        /// Maps an audiometer hardware id to its chosen microphone index, so switching devices
        /// restores each device's own choice.
        /// </summary>
        private IDictionary<string, int> m_microphones = new Dictionary<string, int>();

        /// <summary>
        /// The property is private but marked JsonProperty, so the per-device map is serialized
        /// while the editor sees only MicrophoneIndex.
        /// </summary>
        [JsonProperty]
        [DoNotShow]
        private IDictionary<string, int> Microphones { get => m_microphones; set => m_microphones = value; }

        #endregion

        #region Properties

        [DoNotShow]
        [JsonIgnore]
        public GeneralAudSettings GeneralAudSettings
        {
            get => m_generalAudSettings;
            // The handler is detached from the old instance before the new one is attached, so a
            // replaced object no longer triggers updates here and assigning the same instance
            // twice cannot subscribe the handler twice.
            set
            {
                //Only handle the change event if there's been a change
                if (m_generalAudSettings == value) { return; }

                //Handle null older version
                if (m_generalAudSettings != null) { m_generalAudSettings.PropertyChanged -= OnGeneralAudSettingsPropertyChanged; }

                m_generalAudSettings = value;

                //Handle null newer version
                if (m_generalAudSettings != null) { m_generalAudSettings.PropertyChanged += OnGeneralAudSettingsPropertyChanged; }
            }
        }

        /// <summary>
        /// SpeechEqType's getter reads BroadbandEqEnabled, so a change to that flag is raised again
        /// as a SpeechEqType change for bindings. Other property names are ignored.
        /// </summary>
        private void OnGeneralAudSettingsPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            var propertyName = args.PropertyName;
            switch (propertyName)
            {
                case nameof(GeneralAudSettings.BroadbandEqEnabled):
                    OnPropertyChanged(nameof(SpeechEqType));
                    break;
            }
        }

        /// <summary>
        /// EQ type to use when presenting speech
        /// </summary>
        [Group("Speech_Group")]
        [Label("SpeechEqualization_Desc")]
        [AvailableValuesList(SpeechEqType.None, SpeechEqType.Male, SpeechEqType.Female)]
        [AvailableValueNames("None")]
        [VisibilityBinding(nameof(GeneralAudSettings)+"."+ nameof(GeneralAudSettings.BroadbandEqEnabled), false)]
        [AccessLevel(AccessLevel.Hidden)]
        public SpeechEqType SpeechEqType
        {
            // The stored value survives while EQ is off. For example, with Male stored and
            // BroadbandEqEnabled false this returns None, and it returns Male again once the flag
            // is true. A null GeneralAudSettings also yields None.
            get => GeneralAudSettings?.BroadbandEqEnabled == true ? m_speechEqType : SpeechEqType.None;
            set => SetProperty(value, ref m_speechEqType);
        }

        /// <summary>
        /// Whether to use weighted mode testing, IEC or ANSI/ASTM
        /// </summary>
        [Group("Speech_Group")]
        [Label("dBWeighting")]
        [AvailableValuesList(TestAudioMode.LevelMode, TestAudioMode.IEC_651_Mode, TestAudioMode.ANSI_SA1_4_Mode)]
        [AccessLevel(AccessLevel.Hidden)]
        public TestAudioMode TestAudioMode
        {
            get => m_testAudioMode;
            set => SetProperty(value, ref m_testAudioMode);
        }

        [JsonIgnore]
        [Label("Microphone")]
        [AvailableValuesList(0, 1)]
        [AvailableValueNames("1","2")]
        [View(ViewType.ListRadioButton)]
        [DoNotShow(nameof(MultipleMicrophones),false)]
        public int MicrophoneIndex
        {
            // Falls back to index 0 when no audiometer resolves or when the current device has no
            // saved entry.
            get
            {
                var ad = GetAudiometer();
                if (ad != null) { if (Microphones.TryGetValue(ad.Hardware.Id, out var micIndex)) return micIndex; }
                return 0;
            }
            set
            {
                var ad = GetAudiometer();
                if (ad == null) return;

                // Skips the update only when an entry exists with the same value. A missing entry
                // set to 0 is still stored and still raises the change.
                if (Microphones.TryGetValue(ad.Hardware.Id, out var mic) && mic == value) return;
                Microphones[ad.Hardware.Id] = value;
                OnPropertyChanged(nameof(MicrophoneIndex));
            }
        }

        /// <summary>
        /// When no audiometer resolves, the lifted comparison against null is false, so a
        /// single-microphone view is assumed.
        /// </summary>
        [DoNotShow]
        [JsonIgnore]
        public bool MultipleMicrophones => GetAudiometer()?.MicrophoneNumber > 1;

        /// <summary>
        /// Contains settings for speech material configuration
        /// </summary>
        [DoNotShow]
        public SpeechMaterialSettings SpeechMaterialSettings
        {
            // Created on first read, so a deserialized object with no material section still
            // returns defaults.
            get => m_speechMaterialSettings ?? (m_speechMaterialSettings = new SpeechMaterialSettings());
            set => SetProperty(value, ref m_speechMaterialSettings);
        }

        /// <summary>
        /// Normalization curve settings
        /// </summary>
        [DoNotShow]
        public SpeechNormCurveSettings NormCurveSettings
        {
            get => m_speechNormSettings ?? (m_speechNormSettings = new SpeechNormCurveSettings());
            set => SetProperty(value, ref m_speechNormSettings);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Any null along the resolve chain yields null, which callers treat as no device.
        /// </summary>
        private IAudiometer GetAudiometer() => SuiteProps.Resolve<IAudCore>()?.Hardware?.Device?.GetInterface<IAudiometer>();

        #endregion
    }
}
