/*
 * Holds the settings for this measurement: the sound source type, the output used in insert mode
 * and whether coupler data is stored. The extension methods classify the measurement type.
 * InInsert builds on them to enable or disable the insert-only properties. Changing
 * MeasurementType raises notifications for itself and for InInsert. When the new type is Insert,
 * it also re-fires StoreCouplerData's change handling without changing that value.
 */
using Common.Config.Attributes;
using Common.Config.TestSettings.Common;
using Common.Interfaces.Enums;
using Newtonsoft.Json;

namespace Common.Config.TestSettings.Rem.Recd
{
    /// <summary>
    /// Small predicates on RecdMeasurementType, so callers test for one case without comparing enum
    /// values directly.
    /// </summary>
    public static class RecdMeasurementTypeExtensions
    {
        public static bool IsInsert(this RecdMeasurementType type)
        {
            return type == RecdMeasurementType.Insert;
        }

        public static bool IsHearingAid(this RecdMeasurementType type)
        {
            return type == RecdMeasurementType.HearingAid;
        }
    }

    public class RecdSettings : Settings
    {
        private RecdMeasurementType m_measurementType = RecdMeasurementType.Insert;
        private OutputType m_insertOutputType = OutputType.TwoChannel;
        private bool m_storeCouplerData = true;

        [Label(nameof(Strings.RecdSoundSource_Desc))]
        [AccessLevel(AccessLevel.Configuration, false)]
        [ExcludedValues(RecdMeasurementType.Undefined)]
        public RecdMeasurementType MeasurementType
        {
            get => m_measurementType;
            set
            {
                // Setting the current value returns at once, so no notifications are raised and
                // the StoreCouplerData toggle does not run.
                if (value == m_measurementType)
                {
                    return;
                }

                m_measurementType = value;
                OnPropertyChanged(nameof(MeasurementType));
                // InInsert is computed from m_measurementType and has no setter of its own, so its
                // change is raised here; this lets the EnabledBinding on the insert-only
                // properties update.
                OnPropertyChanged(nameof(InInsert));

                if (InInsert)
                {
                    // The change handler of StoreCouplerData uses MeasurementType to change the title, need to 
                    //  invoke two times to keep value and change title
                    StoreCouplerData = !m_storeCouplerData;
                    // After the second flip the value is back where it started: true becomes
                    // false, then true again. This happens only when switching into Insert.
                    StoreCouplerData = !m_storeCouplerData;
                }
            }
        }

        [View(ViewType.ListRadioButton)]
        [Label(nameof(Strings.Output_Desc))]
        [AvailableValuesResolver(nameof(AvailableOutputsHelper.RecdOutputs), "Common.Config.TestSettings.Common.AvailableOutputsHelper", false)]
        [EnabledBinding(nameof(InInsert), false)]
        public OutputType InsertOutputType
        {
            get => m_insertOutputType;
            set => SetProperty(value, ref m_insertOutputType);
        }

        [Label(nameof(Strings.RecdStoreCouplerData_Desc))]
        [AccessLevel(AccessLevel.Configuration, false)]
        [EnabledBinding(nameof(InInsert), false)]
        public bool StoreCouplerData
        {
            get => m_storeCouplerData;
            set => SetProperty(value, ref m_storeCouplerData);
        }

        /// <summary>
        /// Not written to JSON because it is derived entirely from MeasurementType.
        /// </summary>
        [JsonIgnore]
        [DoNotShow]
        public bool InInsert => m_measurementType.IsInsert();
    }
}
