/*
 * Extends the speech settings base with word recognition options for keyboard level stepping,
 * auto-advance, scoring and graph display. Each option is a private field with a default, exposed
 * as a property whose attributes give its group, label, editor and access level. Every setter
 * stores through SetProperty. The scoring method setter also announces a change of
 * IsCalculationScoreVisible, which WrCalculationScore names in its visibility binding. The
 * constructor replaces the inherited default level.
 */
using Common.Config.Attributes;
using Common.Config.TestSettings.Aud.Common;
using Common.Config.TestSettings.Aud.Speech;
using Common.Interfaces.Enums;
using Seldavex.MvvmTools.Helpers.Implementations;
using Newtonsoft.Json;

namespace Common.Config.TestSettings.Aud.WordRecognition
{
    public class WordRecognitionSettings : BaseSpeechSettings
    {
        private bool m_autoAdvanceGroup;
        private bool m_reverseArrows;
        private bool m_showPatientResponse;
        private WrCalculationMethod m_wrCalculationMethod = WrCalculationMethod.Wr50;
        private bool m_showSrtOnGraph = true;
        private int m_autoAdvanceLimit = 25;
        private DefaultSpeechLevelMethod m_defaultLevelMethod = DefaultSpeechLevelMethod.PtaPlus40;
        private int m_levelUnits = 5;
        private int m_levelUnitUpStep = 1;
        private int m_levelUnitDownStep = 1;
        private int m_wrCalculationScore = 50;

        public WordRecognitionSettings()
            : base()
        {
            // m_defaultLevel belongs to BaseSpeechSettings; assigning it after base() runs
            // overwrites whatever default the base set, so a new instance starts at 60.
            m_defaultLevel = 60;
        }

        /// <summary>
        /// Declared with new, this hides rather than overrides the base DefaultLevelMethod. Code
        /// holding the object as BaseSpeechSettings reaches the base member, not this field, so the
        /// two values can differ. Undefined is excluded from the choices, and the default is
        /// PtaPlus40.
        /// </summary>
        [Group("StartUp_Group")]
        [View(ViewType.ComboBox)]
        [ExcludedValues(DefaultSpeechLevelMethod.Undefined)]
        [Label("DefalutLevelMethod_Desc")]
        [AccessLevel(AccessLevel.Service)]
        public new DefaultSpeechLevelMethod DefaultLevelMethod
        {
            get => m_defaultLevelMethod;
            set => SetProperty(value, ref m_defaultLevelMethod);
        }
        [Group("Scoring_Group")]
        [Label("WrCalculationMethod_Desc")]
        [AvailableValuesList(WrCalculationMethod.CalculationScoreWr, WrCalculationMethod.CalculationScoreWrNoise, WrCalculationMethod.Wr50)]
        [AccessLevel(AccessLevel.Service)]
        public WrCalculationMethod WrCalcualtionMethod
        {
            get => m_wrCalculationMethod;
            set
            {
                // The dependent notice is raised only when SetProperty reports a stored change;
                // without it a bound view would keep the score picker's visibility from the old
                // method.
                if (SetProperty(value, ref m_wrCalculationMethod))
                {
                    OnPropertyChanged(nameof(IsCalculationScoreVisible));    
                }
            }
        }
        /// <summary>
        /// Derived from WrCalcualtionMethod on every read, so it has no backing field and is kept
        /// out of JSON, cloning and the editor. For example, Wr50 gives false and
        /// CalculationScoreWrNoise gives true.
        /// </summary>
        [DoNotShow]
        [JsonIgnore]
        [CloneIgnore]
        public bool IsCalculationScoreVisible
        {
            get
            {
                switch (WrCalcualtionMethod)
                {
                    case WrCalculationMethod.CalculationScoreWr:
                    case WrCalculationMethod.CalculationScoreWrNoise:
                        return true;
                    default:
                        return false;
                }
            }
        }
        /// <summary>
        /// The default of 50 is the first value of the declared range. The value is kept and
        /// serialized even while hidden, because nothing in its setter checks the calculation
        /// method.
        /// </summary>
        [Group("Scoring_Group")]
        [Label("CalculationScore_Desc")]
        [View(ViewType.ComboBox)]
        [AvailableValuesRange(50, 90, 5)]
        [AccessLevel(AccessLevel.Service)]
        [VisibilityBinding("IsCalculationScoreVisible")]
        public int WrCalculationScore
        {
            get => m_wrCalculationScore;
            set => SetProperty(value, ref m_wrCalculationScore);
        }
        /// <summary>
        /// The default 5 is one of the listed choices 1, 2 and 5. The setter does not enforce that
        /// list, so a value set from code or JSON is stored as given.
        /// </summary>
        [Group("Keyboard_Group")]
        [View(ViewType.ComboBox)]
        [AvailableValuesList(1, 2, 5)]
        [Label("LevelUnits_Desc")]
        public int LevelUnits
        {
            get => m_levelUnits;
            set => SetProperty(value, ref m_levelUnits);
        }
        /// <summary>
        /// Kept independently of LevelUnitDownStep; both default to 1, and neither setter looks at
        /// the other.
        /// </summary>
        [Group("Keyboard_Group")]
        [View(ViewType.ComboBox)]
        [AvailableValuesList(1, 2, 3, 4)]
        [Label("LevelUnitUpStep_Desc")]
        public int LevelUnitUpStep
        {
            get => m_levelUnitUpStep;
            set => SetProperty(value, ref m_levelUnitUpStep);
        }

        [Group("Keyboard_Group")]
        [View(ViewType.ComboBox)]
        [AvailableValuesList(1, 2, 3, 4)]
        [Label("LevelUnitDownStep_Desc")]
        public int LevelUnitDownStep
        {
            get => m_levelUnitDownStep;
            set => SetProperty(value, ref m_levelUnitDownStep);
        }

        [Group("Keyboard_Group")]
        [Label("ReverseKeyboardArrows_Desc")]
        public bool ReverseArrows
        {
            get => m_reverseArrows;
            set => SetProperty(value, ref m_reverseArrows);
        }

        /// <summary>
        /// The default of 25 lies within the slider's declared values. Like the other setters, this
        /// one stores any integer it receives.
        /// </summary>
        [Group("AutoPlay_Group")]
        [View(ViewType.Slider, 1, 50, 1)]
        [Label("AutoAdvanceLimit")]
        [AccessLevel(AccessLevel.Service)]
        public int AutoAdvanceLimit
        {
            get => m_autoAdvanceLimit;
            set => SetProperty(value, ref m_autoAdvanceLimit);
        }

        [Group("AutoPlay_Group")]
        [Label("AutoAdvanceGroup_Desc")]
        public bool AutoAdvanceGroup
        {
            get => m_autoAdvanceGroup;
            set => SetProperty(value, ref m_autoAdvanceGroup);
        }

        /// <summary>
        /// ShowSrtOnGraph is the only flag in this class that defaults to true; the other three
        /// booleans start false.
        /// </summary>
        [Group("View_Group")]
        [Label("ShowSrtOnGraph_Desc")]
        public bool ShowSrtOnGraph
        {
            get => m_showSrtOnGraph;
            set => SetProperty(value, ref m_showSrtOnGraph);
        }

        [Group("View_Group")]
        [Label("ShowPatientResponse")]
        public bool ShowPatientResponse
        {
            get => m_showPatientResponse;
            set => SetProperty(value, ref m_showPatientResponse);
        }
    }
}
