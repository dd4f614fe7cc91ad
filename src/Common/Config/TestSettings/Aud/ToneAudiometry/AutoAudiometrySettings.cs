/*
 * Holds the settings of an automatic tone audiometry test as private fields with defaults, each
 * exposed through a property whose setter passes the value to the inherited SetProperty.
 * Attributes on each property set its group, editor, label and offered values or range. The timing
 * setters keep three orderings: SilenceMin and ResponseTimeOut stay at or above SignalDuration,
 * and SilenceMax stays at or above SilenceMin. Raising SignalDuration or SilenceMin pushes the
 * dependent values up through their own setters, so one change can ripple through the group.
 */
using System.ComponentModel.DataAnnotations;
using Common.Config.Attributes;
using Common.Interfaces.Enums;
using Seldavex.MvvmTools.Collections;

namespace Common.Config.TestSettings.Aud.ToneAudiometry
{
    [AccessLevel(AccessLevel.Clinic)]
    public class AutoAudiometrySettings: Settings
    {
        /// <summary>
        /// All six default test frequencies are among the values offered by AvailableValuesList on
        /// TestFrequencies. They include the 1000 named by RequiredValues.
        /// </summary>
        private AsyncOrderedObservableCollection<int> m_testFrequencies = new AsyncOrderedObservableCollection<int>()
        {
            250,
            500,
            1000,
            2000,
            4000,
            8000
        };

        private AutoAudiometryTestMethod m_testMethod = AutoAudiometryTestMethod.Bekesy;

        private bool m_repeat1KHz = true;
        private bool m_testBothEars = false;
        /// <summary>
        /// Default step sizes of 10 and 5 are both among the 1, 2, 5 and 10 choices offered by the
        /// matching properties.
        /// </summary>
        private int m_acscendingDownStepSize = 10;
        private int m_ascendingUpStepSize = 5;
        private int m_loggingLevel = 1;

        private bool m_shortenAscending = false;

        private bool m_shortenBracketing = false;
        private int m_bracketingStepSize = 5;

        private int m_maxDeviation = 10;

        private SignalType m_signalType = SignalType.Tone;
        private PulseType m_pulseType = PulseType.On;

        /// <summary>
        /// The timing defaults already meet the setters' orderings: 1500 signal, 1500 minimum
        /// silence, 2500 maximum silence and 3000 response timeout. Field initializers bypass the
        /// setters, so any new default must keep these orderings by hand.
        /// </summary>
        private int m_signalDuration = 1500; //1500ms
        private int m_silenceMin     = 1500;            // I: 1.1.1.06 В настройках установлен новый нижний предел - 1000 мс
        private int m_silenceMax     = 2500;

        private int m_responseTimeOut = 3000;
        private int m_releaseTimeOut = 10000;

        /// <summary>
        /// Defaults of 120 and 70 lie within the slider ranges of MaxLevelAc (60 to 120) and
        /// MaxLevelBc (40 to 80).
        /// </summary>
        private int m_maxLevelAc = 120;            // I: 1.1.1.08 Максимальные уровни
        private int m_maxLevelBc = 70;
        private bool m_playSounds = false;
        private bool m_startAtPreviousThreshold = false;

        /// <summary>
        /// The setter replaces the whole collection instance, so adding or removing items in the
        /// current collection does not go through this setter.
        /// </summary>
        [Group("Test_Group")]
        [View(ViewType.ListCheckbox)]
        [Label("TestFrequencies_Desc")]
        [AvailableValuesList(125, 250, 500, 750, 1000, 1500, 2000, 3000, 4000, 6000, 8000)]
        [RequiredValues(1000)]
        public AsyncOrderedObservableCollection<int> TestFrequencies
        {
            get => m_testFrequencies;
            set
            {
                SetProperty(value, ref m_testFrequencies);
            }
        }

        [Group("Test_Group")]
        [View(ViewType.ListRadioButton)]
        [Label("TestMethod_Desc")]
        [AvailableValuesList(AutoAudiometryTestMethod.Bekesy, AutoAudiometryTestMethod.SISI)]
        public AutoAudiometryTestMethod TestMethod
        {
            get => m_testMethod;
            set
            {
                SetProperty(value, ref m_testMethod);
            }
        }

        [Group("Test_Group")]
        [Label("Repeat1KHz_Desc")]
        public bool Repeat1KHz
        {
            get => m_repeat1KHz;
            set
            {
                SetProperty(value, ref m_repeat1KHz);
            }
        }        

        [Group("Test_Group")]
        [Label("TestBothEars_Desc")]
        public bool TestBothEars
        {
            get => m_testBothEars;
            set
            {
                SetProperty(value, ref m_testBothEars);
            }
        }

        /// <summary>
        /// The property name StartAtPreviousThreshod differs in spelling from its field and label,
        /// so anything that finds it by name must use this exact spelling.
        /// </summary>
        [Group("Test_Group")]
        [Label("StartAtPreviousThreshold_Desc")]
        public bool StartAtPreviousThreshod
        {
            get => m_startAtPreviousThreshold;
            set
            {
                SetProperty(value, ref m_startAtPreviousThreshold);
            }
        }

        /// <summary>
        /// Offers 0, 1 or 2; the field starts at 1.
        /// </summary>
        [Group("Feedback")]
        [View(ViewType.ComboBox)]
        [AvailableValuesList(0, 1, 2)]
        [Label("LoggingLevel_Desc")]
        public int LoggingLevel
        {
            get => m_loggingLevel;
            set
            {
                SetProperty(value, ref m_loggingLevel);
            }
        }

        [Group("Feedback")]
        [Label("PlaySounds_Desc")]
        public bool PlaySounds
        {
            get => m_playSounds;
            set
            {
                SetProperty(value, ref m_playSounds);
            }
        }

        /// <summary>
        /// Although its name differs, this property carries the descending step label, while
        /// AscendingUpStepSize carries the ascending one. Both offer only 1, 2, 5 or 10.
        /// </summary>
        [Group("AscendingSettings_Group")]
        [View(ViewType.ComboBox)]
        [AvailableValuesList(1, 2, 5, 10)]
        [Label("DescendingStepSize_Desc")]
        public int AcscendingDownStepSize
        {
            get => m_acscendingDownStepSize;
            set
            {
                SetProperty(value, ref m_acscendingDownStepSize);
            }
        }

        [Group("AscendingSettings_Group")]
        [View(ViewType.ComboBox)]
        [AvailableValuesList(1, 2, 5, 10)]
        [Label("AscendingStepSize_Desc")]
        public int AscendingUpStepSize
        {
            get => m_ascendingUpStepSize;
            set
            {
                SetProperty(value, ref m_ascendingUpStepSize);
            }
        }

        [Group("AscendingSettings_Group")]
        [Label("Shorten_Desc")]
        public bool ShortenAscending
        {
            get => m_shortenAscending;
            set
            {
                SetProperty(value, ref m_shortenAscending);
            }
        }

        [Group("BracketingSettings_Group")]
        [View(ViewType.ComboBox)]
        [AvailableValuesList(1, 2, 5, 10)]
        [Label("LevelStep_Desc")]
        public int BracketingStepSize
        {
            get => m_bracketingStepSize;
            set
            {
                SetProperty(value, ref m_bracketingStepSize);
            }
        }

        [Group("BracketingSettings_Group")]
        [Label("Shorten_Desc")]
        public bool ShortenBracketing
        {
            get => m_shortenBracketing;
            set
            {
                SetProperty(value, ref m_shortenBracketing);
            }
        }

        /// <summary>
        /// The range attribute offers 1 through 20 in steps of 1, and the default of 10 lies inside
        /// it.
        /// </summary>
        [Group("Advanced_Group")]
        [View(ViewType.ComboBox)]
        [AvailableValuesRange(1, 20, 1)]
        [Label("MaxDeviation_Desc")]
        public int MaxDeviation
        {
            get => m_maxDeviation;
            set
            {
                SetProperty(value, ref m_maxDeviation);
            }
        }

        /// <summary>
        /// Default is offered as a choice alongside Tone and BandNoise, but the field starts at
        /// Tone.
        /// </summary>
        [Group("Signal_Group")]
        [View(ViewType.ListRadioButton)]
        [AvailableValuesList(SignalType.Default, SignalType.Tone, SignalType.BandNoise)]
        [AvailableValueNames("Default")]
        [Label("SignalType_Desc")]
        public SignalType SignalType
        {
            get => m_signalType;
            set
            {
                SetProperty(value, ref m_signalType);
            }
        }

        [Group("Signal_Group")]
        [View(ViewType.ListRadioButton)]
        [AvailableValuesList(PulseType.Default, PulseType.On, PulseType.Modulated)]
        [AvailableValueNames("Default")]
        [Label("PulseType_Desc")]
        public PulseType PulseType
        {
            get => m_pulseType;
            set
            {
                SetProperty(value, ref m_pulseType);
            }
        }

        [Group("Timing_Group")]
        [View(ViewType.Slider, 1000, 2000, 100, true)]
        [Label("SignalDuration_Desc")]
        [Default(1500)]
        public int SignalDuration
        {
            get => m_signalDuration;
            set
            {
                // Dependent values are raised only when SetProperty returns true. Example: setting
                // 2000 while SilenceMin is 1500 calls SilenceMin = 2000. That setter then leaves
                // SilenceMax at 2500, and ResponseTimeOut at 3000 is already higher. Lowering the
                // duration never lowers the others.
                if (SetProperty(value, ref m_signalDuration))
                {
                    if (m_silenceMin < m_signalDuration)
                        SilenceMin = m_signalDuration;
                    if (m_responseTimeOut < m_signalDuration)
                        ResponseTimeOut = m_signalDuration;
            }
            }
        }
                                                         // I: 1.1.1.06 В настройках установлен новый нижний предел - 1000 мс
        [Group("Timing_Group")]
        [View(ViewType.Slider, 1000, 5000, 100, true)]
        [Label("SilenceDurationMin_Desc")]
        [Default(1500)]
        public int SilenceMin
        {
            get => m_silenceMin;
            set
            {
                // The value is clamped up to the signal duration before it is stored. For example,
                // with SignalDuration 1800, a request for 1200 stores 1800.
                if (value < m_signalDuration)
                    value = m_signalDuration;

                if(SetProperty(value, ref m_silenceMin))
                {
                    // Keeps SilenceMax at least equal to SilenceMin by pushing it up through its
                    // own setter. For example, SilenceMin 3000 with SilenceMax 2500 makes
                    // SilenceMax 3000.
                    if (m_silenceMax < m_silenceMin)
                        SilenceMax = m_silenceMin;
                }
            }
        }

        [Group("Timing_Group")]
        [View(ViewType.Slider, 1000, 5000, 100, true)]
        [Label("SilenceDurationMax_Desc")]
        [Default(2500)]
        public int SilenceMax
        {
            get => m_silenceMax;
            set
            {
                // The value is clamped up to SilenceMin rather than lowering SilenceMin. For
                // example, requesting 1200 while SilenceMin is 1500 stores 1500.
                if (value < m_silenceMin)
                    value = m_silenceMin;
                SetProperty(value, ref m_silenceMax);
            }
        }

        [Group("Timing_Group")]
        [View(ViewType.Slider, 1000, 5000, 100, true)]
        [Label("ResponseTimeout_Desc")]
        [Default(3000)]
        public int ResponseTimeOut
        {
            get => m_responseTimeOut;
            set
            {
                // Uses the same clamp as SilenceMin, so the timeout cannot be stored below the
                // signal duration. With SignalDuration 2000, a request for 1500 stores 2000.
                if (value < m_signalDuration)
                    value = m_signalDuration;
                SetProperty(value, ref m_responseTimeOut);
            }
        }

        /// <summary>
        /// Of the timing values, only this one has no cross-checks against the others. Its slider
        /// runs from 5000 to 20000 in steps of 1000, and it carries its own Manufacturer access
        /// level instead of the class-level Clinic.
        /// </summary>
        [Group("Timing_Group")]
        [View(ViewType.Slider, 5000, 20000, 1000, true)]
        [AccessLevel(AccessLevel.Manufacturer)]
        [Label("Handswitch release timeout")]
        [Default(10000)]
        public int ReleaseTimeOut
        {
            get => m_releaseTimeOut;
            set
            {
                SetProperty(value, ref m_releaseTimeOut);
            }
        }

        /// <summary>
        /// Carries no data: the getter returns null and the setter discards what it is given. Only
        /// its attributes, a reset-button view in the timing group, describe it.
        /// </summary>
        [Group("Timing_Group")]
        [View(ViewType.ResetButton)]
        [Label("ResponseTimeout_Desc")]
        public GroupReset TimingGroupReset
        {
            get => null;
            set { }
        }

        [Group("MaxLevels_Group")]
        [View(ViewType.Slider, 60, 120, 5, true)]
        [Label("Ac_Desc")]
        public int MaxLevelAc
        {
            get => m_maxLevelAc;
            // Unlike the timing values, this setter does not clamp. The 60 to 120 range is set
            // only by the slider attribute.
            set => SetProperty(value, ref m_maxLevelAc); // I: 1.1.1.08 Максимальные уровни             
        }                                    

        [Group("MaxLevels_Group")]
        [View(ViewType.Slider, 40, 80, 5, true)]
        [Label("Bc_Desc")]
        public int MaxLevelBc
        {
            get => m_maxLevelBc;
            // Like MaxLevelAc, this setter does not clamp, so the 40 to 80 range is set only by
            // the slider attribute.
            set => SetProperty(value, ref m_maxLevelBc); // I: 1.1.1.08 Максимальные уровни             
        }                                              
    }
}
