/*
 * Holds the output, default level, simulation mode and default fitting prescription for this
 * simulator. Setters go through the inherited SetProperty. The output getter checks the stored
 * value against the playback outputs now available and falls back to the first one when the stored
 * output is missing. Apart from the extra prescription property, and TwoChannel instead of Sim8258
 * as the default output, the shape matches the other simulator settings.
 */
using System.Linq;
using Common.Config.Attributes;
using Common.Config.TestSettings.Common;
using Common.Interfaces.Enums;

namespace Common.Config.TestSettings.Simulators.Mha
{
    public class MhaSettings : Settings
    {
        /// <summary>
        /// Defaults to TwoChannel; this value is only reported while it is among the playback
        /// outputs.
        /// </summary>
        private OutputType m_outputType = OutputType.TwoChannel;
        private int m_defaultLevel = 70;
        private SimulationMode m_simulationMode = SimulationMode.Calibrated1DiffuseField;
        private FittingPrescriptionType m_defaultfittingPrescriptionType = FittingPrescriptionType.NalNonlinLive;

        [Group(GroupNames.GENERAL_GROUP)]
        [View(ViewType.ListRadioButton)]
        [AvailableValuesResolver(nameof(AvailableOutputsHelper.PlaybackOutputs), "Common.Config.TestSettings.Common.AvailableOutputsHelper", false)]
        [Label(nameof(Strings.Output_Desc))]
        public OutputType OutputType
        {
            // Returns m_outputType when PlaybackOutputs contains it. Otherwise it returns the
            // first listed output, or the enum default for an empty list. The field is not
            // overwritten by this fallback.
            get => AvailableOutputsHelper.PlaybackOutputs.Any(o => (OutputType) o == m_outputType) ? m_outputType : (OutputType)AvailableOutputsHelper.PlaybackOutputs.FirstOrDefault() ;
            set => SetProperty(value, ref m_outputType);
        }

        [Group(GroupNames.GENERAL_GROUP)]
        [View(ViewType.Slider, 0, 100, 5)]
        [Label(nameof(Strings.DefaultLevel_Desc))]
        public int DefaultLevel
        {
            get => m_defaultLevel;
            set => SetProperty(value, ref m_defaultLevel);
        }

        [Group(GroupNames.GENERAL_GROUP)]
        [View(ViewType.ListRadioButton)]
        [AvailableValuesList(SimulationMode.Calibrated2FreeField, SimulationMode.Calibrated1FreeField, SimulationMode.Calibrated1DiffuseField, SimulationMode.NonCalibrated1FreeField, SimulationMode.NonCalibrated1DiffuseField)]
        [Label(nameof(SimulationMode))]
        public SimulationMode SimulationMode
        {
            get => m_simulationMode;
            set => SetProperty(value, ref m_simulationMode);
        }

        [Group(GroupNames.GENERAL_GROUP)]
        [View(ViewType.ListRadioButton)]
        [AvailableValuesList(FittingPrescriptionType.NalNlv2, FittingPrescriptionType.CamEq, FittingPrescriptionType.NalNonlin, FittingPrescriptionType.DSL, FittingPrescriptionType.Generic, FittingPrescriptionType.NalNonlinLive)]
        [Label("DefaultFittingRule")]
        public FittingPrescriptionType DefaultfittingPrescriptionType
        {
            get => m_defaultfittingPrescriptionType;
            set => SetProperty(value, ref m_defaultfittingPrescriptionType);
        }
    }
}
