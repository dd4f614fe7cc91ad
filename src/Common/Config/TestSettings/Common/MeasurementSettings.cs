/*
 * Holds analyzer and measurement options: band count, upper frequency, settling, measuring and
 * averaging periods, an LTAS window, a reference microphone check and an optional microphone side.
 * The defaults live in protected fields, so derived settings can change them, and each property
 * stores through SetProperty. UseMicrophone depends on the hardware. IsUseMicrophoneAvailable
 * queries the resolved hardware manager for the active device on every read, and the UseMicrophone
 * setter stores a value only while that check passes.
 */
using Common.Config.Attributes;
using Common.Interfaces.Enums;
using Common.Interfaces.Hardware;
using Common.SuiteTools;
using Seldavex.MvvmTools.Helpers.Implementations;
using Newtonsoft.Json;

namespace Common.Config.TestSettings.Common
{
    public class MeasurementSettings : Settings
    {
        /// <summary>
        /// Protected, so subclasses can assign other defaults in their constructors. The defaults
        /// of 3 bands and 8000 match entries in the listed choices of their properties.
        /// </summary>
        protected int m_octaveBands = 3;
        protected int m_maxFrequency = 8000;
        protected double m_rmsAveragingPeriod = 0.25;
        protected double m_immediateAveragingPeriod = 1;
        protected double m_noiseSettlingPeriod = 1;
        protected double m_speechSettlingPeriod = 1;
        protected double m_noiseMeasuringPeriod = 3;
        protected double m_speechMeasuringPeriod = 15;
        protected double m_ltasWindow = 30;
        protected bool m_detectReferenceMicrophone = true;
        /// <summary>
        /// Null means no microphone side has been chosen. It stays null when the active device has
        /// fewer than two microphones, because the setter then refuses every write.
        /// </summary>
        protected Earside? m_useMicrophone;

        [Group("Analyzer_Group")]
        [AvailableValuesList(3, 6, 12, 24, 48)]
        [View(ViewType.ListRadioButton)]
        [Label("OctaveBands_Desc")]
        [AccessLevel(AccessLevel.Service)]
        public int OctaveBands
        {
            get => m_octaveBands;
            set => SetProperty(value, ref m_octaveBands);
        }

        [Group("Analyzer_Group")]
        [AvailableValuesList(8000, 12500)]
        [View(ViewType.ListRadioButton)]
        [Label("FrequencyRange_Desc")]
        [AccessLevel(AccessLevel.Service)]
        public int MaxFrequency
        {
            get => m_maxFrequency;
            set => SetProperty(value, ref m_maxFrequency);
        }

        [Group("Measurement_Group")]
        [View(ViewType.Slider, 0.0, 15.0, 0.5, true)]
        [Format("{0:F1}")]
        [Label("NoiseSettlingPeriod_Desc")]
        [AccessLevel(AccessLevel.Engineer)]
        public double NoiseSettlingPeriod
        {
            get => m_noiseSettlingPeriod;
            set => SetProperty(value, ref m_noiseSettlingPeriod);
        }

        [Group("Measurement_Group")]
        [View(ViewType.Slider, 0.0, 30.0, 0.5, true)]
        [Format("{0:F1}")]
        [Label("NoiseMeasuringPeriod_Desc")]
        [AccessLevel(AccessLevel.Service)]
        public double NoiseMeasuringPeriod
        {
            get => m_noiseMeasuringPeriod;
            set => SetProperty(value, ref m_noiseMeasuringPeriod);
        }

        [Group("Measurement_Group")]
        [View(ViewType.Slider, 0.0, 15.0, 0.5, true)]
        [Format("{0:F1}")]
        [Label("SpeechSettlingPeriod_Desc")]
        [AccessLevel(AccessLevel.Engineer)]
        public double SpeechSettlingPeriod
        {
            get => m_speechSettlingPeriod;
            set => SetProperty(value, ref m_speechSettlingPeriod);
        }

        [Group("Measurement_Group")]
        [View(ViewType.Slider, 3.0, 60.0, true)]
        [Format("{0:F0}")]
        [Label("SpeechMeasuringPeriod_Desc")]
        [AccessLevel(AccessLevel.Service)]
        public double SpeechMeasuringPeriod
        {
            get => m_speechMeasuringPeriod;
            set => SetProperty(value, ref m_speechMeasuringPeriod);
        }

        [Group("Measurement_Group")]
        [View(ViewType.Slider, 3.0, 120.0, true)]
        [Format("{0:F0}")]
        [Label("LtasWindow_Desc")]
        [AccessLevel(AccessLevel.Service)]
        public double LtasWindow
        {
            get => m_ltasWindow;
            set => SetProperty(value, ref m_ltasWindow);
        }

        [Group("Measurement_Group")]
        [View(ViewType.Slider, 0.0, 1.0, 0.05, true)]
        [Format("{0:F2}")]
        [Label("RMS Averaging Period (s)")]
        [AccessLevel(AccessLevel.Engineer)]
        public double RmsAveragingPeriod
        {
            get => m_rmsAveragingPeriod;
            set => SetProperty(value, ref m_rmsAveragingPeriod);
        }

        [Group("Measurement_Group")]
        [View(ViewType.Slider, 0, 3.0, 0.1, true)]
        [Format("{0:F1}")]
        [Label("Immediate Averaging Period (s)")]
        [AccessLevel(AccessLevel.Engineer)]
        public double ImmediateAveragingPeriod
        {
            get => m_immediateAveragingPeriod;
            set => SetProperty(value, ref m_immediateAveragingPeriod);
        }
        [Group("Measurement_Group")]
        [Label("Detect Bad Reference Microphone")]
        [AccessLevel(AccessLevel.Installer)]
        public bool DetectReferenceMicrophone
        {
            get => m_detectReferenceMicrophone;
            set => SetProperty(value, ref m_detectReferenceMicrophone);
        }
        [Group("Measurement_Group")]
        [Label("UseMicrophone")]
        [View(ViewType.ComboBox)]
        [AvailableValuesList(Earside.Both, Earside.Left, Earside.Right)]
        [VisibilityBinding("IsUseMicrophoneAvailable")]
        [EnabledBinding("IsUseMicrophoneAvailable")]
        public Earside? UseMicrophone
        {
            get => m_useMicrophone;
            set
            {
                // A failed check drops the write silently. That includes values read back from
                // JSON: this property is not JsonIgnore'd, and Newtonsoft assigns through the
                // setter. Settings loaded without suitable hardware therefore keep the current
                // value, which is null by default.
                if (IsUseMicrophoneAvailable)
                {
                    SetProperty(value, ref m_useMicrophone);
                }
            }
        }
        /// <summary>
        /// Computed from live hardware on each read and never cached, so it is excluded from JSON,
        /// cloning and the editor. A view sees whichever device is active when it re-reads the
        /// value.
        /// </summary>
        [DoNotShow]
        [JsonIgnore]
        [CloneIgnore]
        public bool IsUseMicrophoneAvailable
        {
            get
            {
                // Each null-conditional step turns a missing manager or missing active hardware
                // into null. The as-cast gives null for a device that is not an
                // IRemHardwareDevice. Each of these cases ends as false rather than throwing.
                var device = SuiteProps.Resolve<IHardwareManager>()?.GetActiveHardware()?.Device as IRemHardwareDevice;
                // Requires more than one microphone: a device reporting 1 gives false, and a
                // device reporting 2 gives true.
                return device != null && device.RemMicrophoneNumber > 1;
            }
        }
    }
}
