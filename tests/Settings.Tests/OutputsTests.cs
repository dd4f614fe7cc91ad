/*
 * Checks how output lists and output-type settings follow the hardware in use. Hardware reaches
 * the code two ways: an IHardwareManager registered through SuiteProps, or a value set directly on
 * AvailableOutputsHelper.Hardware, and the directly set hardware wins when both are present. Both
 * are shared static state, so the class clears them in its constructor and in Dispose, and xUnit's
 * per-test instance and disposal then start and end each test with no hardware. The tests cover
 * fixed lists without hardware, fallbacks for simulator and free-field outputs, default hardware
 * stored per module by id, microphone choice and RECD insert mode.
 */
using System;
using System.IO;
using Common.Config.Helpers;
using Common.Config.Suite;
using Common.Config.TestSettings.Common;
using Common.Config.TestSettings.Rem.Common;
using Common.Config.TestSettings.Rem.Recd;
using Common.Config.TestSettings.Simulators.Hls;
using Common.Config.TestSettings.Simulators.Mha;
using Common.Interfaces.Enums;
using Common.Interfaces.Hardware;
using Common.SuiteTools;
using Xunit;

namespace Settings.Tests
{
    public class OutputsTests : IDisposable
    {
        /// <summary>
        /// Clearing on construction as well as in Dispose means a test never sees hardware left
        /// behind by code run before it.
        /// </summary>
        public OutputsTests() => Dispose();

        public void Dispose()
        {
            SuiteProps.Register<IHardwareManager>(null);
            AvailableOutputsHelper.Hardware = null;
        }

        [Fact]
        public void OutputListsComeFromTheActiveHardware()
        {
            new TestHardwareManager
            {
                Active = new TestHardware("AUD-1", OutputType.HeadPhones, OutputType.BoneConductor, OutputType.Playback,
                    OutputType.Free_Field_Left, OutputType.RemHitFfSpeaker, OutputType.TwoChannel, OutputType.Sim8258)
            }.Register();

            // All seven outputs of the active hardware are listed.
            Assert.Equal(7, AvailableOutputsHelper.AvailableOutputs.Count);
            // The InsertOutputType choices are only part of the hardware outputs: headphones, the
            // left free-field output and two-channel, in that order.
            Assert.Equal(new object[] { OutputType.HeadPhones, OutputType.Free_Field_Left, OutputType.TwoChannel },
                SettingsHelper.AvailableValues(new RecdSettings(), "InsertOutputType"));
        }

        [Fact]
        public void PlaybackNeedsRtaAndFixedListsStandInForMissingHardware()
        {
            // With no feature denied, Playback is offered among the transducer outputs.
            var hardware = new TestHardware("AUD-1", OutputType.EarSpeaker, OutputType.Playback) { Denied = new AudFeature[0] };
            AvailableOutputsHelper.Hardware = hardware;
            Assert.Contains(OutputType.Playback, AvailableOutputsHelper.TransducerOutputs);
            // Denying RTA removes Playback, leaving only the ear speaker.
            hardware.Denied = new[] { AudFeature.RTA };
            Assert.Equal(new object[] { OutputType.EarSpeaker }, AvailableOutputsHelper.AvailableOutputs);
            // The WithUndefined list puts Undefined in front of the real outputs.
            Assert.Equal(new object[] { OutputType.Undefined, OutputType.EarSpeaker }, AvailableOutputsHelper.TransducerOutputsWithUndefined);

            // The hardware set on the helper wins over the manager's active hardware.
            new TestHardwareManager { Active = new TestHardware("AUD-2", OutputType.HeadPhones) }.Register();
            // The manager's AUD-2 only has headphones, yet the result still comes from the
            // hardware set on the helper.
            Assert.Equal(new object[] { OutputType.EarSpeaker }, AvailableOutputsHelper.AvailableOutputs);

            // With no hardware at all, the RECD and free-field lists fall back to fixed values.
            SuiteProps.Register<IHardwareManager>(null);
            AvailableOutputsHelper.Hardware = null;
            Assert.Equal(new object[] { OutputType.EarSpeaker, OutputType.Free_Field_Left }, AvailableOutputsHelper.RecdOutputs);
            Assert.Equal(new object[] { OutputType.Free_Field_Left }, AvailableOutputsHelper.FfOutputs);
        }

        [Fact]
        public void SimulatorOutputFallsBackToTheFirstPlaybackOutput()
        {
            // Each simulator takes its own output when the hardware has it: HLS gets Sim8258, MHA
            // gets Playback.
            AvailableOutputsHelper.Hardware = new TestHardware("SIM-1", OutputType.Playback, OutputType.Sim8258);
            var hls = new HlsSettings();
            var mha = new MhaSettings();
            Assert.Equal(OutputType.Sim8258, hls.OutputType);
            Assert.Equal(OutputType.Playback, mha.OutputType);

            // Sim8258 stored on MHA is not returned once the hardware lacks it; both simulators
            // read TwoChannel, the only output of the new hardware.
            mha.OutputType = OutputType.Sim8258;
            AvailableOutputsHelper.Hardware = new TestHardware("SIM-2", OutputType.TwoChannel);
            Assert.Equal(OutputType.TwoChannel, mha.OutputType);
            Assert.Equal(OutputType.TwoChannel, hls.OutputType);
        }

        [Fact]
        public void DefaultHardwarePerModuleIsStoredByIdAndResolvedBack()
        {
            using (var folders = new TestFolders())
            {
                var aud = new TestHardware("AUD-1");
                var rem = new TestHardware("REM-1");
                // ByModule maps each module to its hardware, and the saved ids are resolved back
                // through it.
                new TestHardwareManager { ByModule = { [ModuleId.Aud] = aud, [ModuleId.Rem] = rem } }.Register();
                var manager = folders.NewManager();
                var settings = manager.GetSetting<HardwareSettings>();
                settings.DefaultAudHardware = aud;
                settings.DefaultRemHardware = rem;
                // SetDefaultHardware returns false when given the hardware the module already has.
                Assert.False(settings.SetDefaultHardware(ModuleId.Aud, aud));
                Assert.True(manager.SaveSetting<HardwareSettings>());
                // The file holds the hardware's id string, not the object.
                Assert.Contains("\"REM-1\"", File.ReadAllText(Path.Combine(folders.CommonSettingsPath, "HardwareSettings.cjson")));

                // A new manager gets the very same instances back from the registered manager by
                // id.
                settings = folders.NewManager().GetSetting<HardwareSettings>();
                Assert.Same(aud, settings.DefaultAudHardware);
                Assert.Same(rem, settings.DefaultRemHardware);
            }
        }

        [Fact]
        public void FreeFieldOutputFallsBackToTheSpeakerAndAmplifiedSpeakerHasItsOwnCalibration()
        {
            // With no hardware the amplified speaker is unavailable, so the stored amplified
            // choice reads as the plain speaker.
            var settings = new FFSpeakerSettings { OutputType = OutputType.RemHitFfAmpSpeaker };
            Assert.Equal(OutputType.RemHitFfSpeaker, settings.OutputType);
            Assert.False(settings.IsAmplifiedFFAvailable);

            // REM hardware with output control and both speakers makes the stored amplified choice
            // readable.
            var rem = new TestHardware("REM-1", OutputType.InsertPhone, OutputType.RemHitFfSpeaker, OutputType.RemHitFfAmpSpeaker) { HasOutputControl = true };
            var hardwareManager = new TestHardwareManager { ByModule = { [ModuleId.Rem] = rem } }.Register();
            Assert.Equal(OutputType.RemHitFfAmpSpeaker, settings.OutputType);
            Assert.Equal(new object[] { OutputType.RemHitFfSpeaker, OutputType.RemHitFfAmpSpeaker }, settings.AvailableFFOutputs);

            // An audiometer with output control, other than the REM box, gives the outputs when it is preferred.
            hardwareManager.ByModule[ModuleId.Ar] = new TestHardware("AUD-1", OutputType.Free_Field_Left) { HasOutputControl = true };
            // AUD-1 is a different device from the REM box, so the audiometer output counts as
            // available.
            Assert.True(settings.IsAudiometerOutputAvailable);
            Assert.Equal(OutputType.RemHitFfAmpSpeaker, settings.OutputType);
            // Preferring the audiometer switches to its outputs, which lack the amplified speaker,
            // so the plain speaker is returned.
            settings.PreferAudiometerOutput = true;
            Assert.Equal(OutputType.RemHitFfSpeaker, settings.OutputType);
            // When the Ar module maps to the REM box itself, it no longer counts as a separate
            // audiometer.
            hardwareManager.ByModule[ModuleId.Ar] = rem;
            Assert.False(settings.IsAudiometerOutputAvailable);

            // The amplified speaker keeps its own calibration id; other outputs use the plain speaker's.
            Guid speaker = Guid.NewGuid(), amplified = Guid.NewGuid();
            settings.SetSpeakerCalibrationId(OutputType.RemHitFfSpeaker, speaker);
            settings.SetSpeakerCalibrationId(OutputType.RemHitFfAmpSpeaker, amplified);
            // Setting an id for Free_Field_Left does not overwrite the plain speaker's id: reading
            // for Free_Field_Left still returns the speaker id.
            settings.SetSpeakerCalibrationId(OutputType.Free_Field_Left, Guid.NewGuid());
            Assert.Equal(amplified, settings.GetSpeakerCalibrationId(OutputType.RemHitFfAmpSpeaker));
            Assert.Equal(speaker, settings.GetSpeakerCalibrationId(OutputType.Free_Field_Left));
        }

        [Fact]
        public void MicrophoneIsChosenOnlyOnARemDeviceWithSeveralMicrophones()
        {
            // Without hardware the microphone choice is dropped and reads as null.
            var settings = new MeasurementSettings { UseMicrophone = Earside.Left };
            Assert.Null(settings.UseMicrophone);

            var device = new TestHardware("REM-1");
            new TestHardwareManager { Active = device }.Register();
            // A REM device without RemMicrophoneNumber set still drops the choice.
            settings.UseMicrophone = Earside.Left;
            Assert.Null(settings.UseMicrophone);

            // With two microphones the left-ear choice is kept.
            device.RemMicrophoneNumber = 2;
            settings.UseMicrophone = Earside.Left;
            Assert.Equal(Earside.Left, settings.UseMicrophone);
        }

        [Fact]
        public void RecdInsertModeFollowsTheMeasurementType()
        {
            // InInsert is derived from MeasurementType: HearingAid gives false and Insert gives
            // true, while StoreCouplerData, set false beforehand, stays false after the switch.
            var settings = new RecdSettings { StoreCouplerData = false };
            settings.MeasurementType = RecdMeasurementType.HearingAid;
            Assert.False(settings.InInsert);
            settings.MeasurementType = RecdMeasurementType.Insert;
            Assert.True(settings.InInsert);
            Assert.False(settings.StoreCouplerData);
        }
    }
}
