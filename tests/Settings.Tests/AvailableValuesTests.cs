using System;
using System.Linq;
using System.Reflection;
using Common.Config.Attributes;
using Common.Config.Helpers;
using Common.Config.TestSettings.Aud.Common;
using Common.Config.TestSettings.Aud.Speech;
using Common.Config.TestSettings.Aud.WordRecognition;
using Common.Config.TestSettings.Common;
using Common.Config.TestSettings.Hit.Common;
using Common.Config.TestSettings.Impedance;
using Common.Config.TestSettings.Rem.Fitting;
using Common.Config.TestSettings.Rem.Mpo;
using Common.Interfaces.Core.Hit;
using Common.Interfaces.Enums;
using Common.Interfaces.Hardware;
using Common.SuiteTools;
using Xunit;

namespace Settings.Tests
{
    public class AvailableValuesTests
    {
        [Fact]
        public void ListRangeAndEnumPropertiesGiveTheirValues()
        {
            Assert.Equal(new object[] { 3, 6, 12, 24, 48 }, SettingsHelper.AvailableValues(new MeasurementSettings(), "OctaveBands"));
            Assert.Equal(new object[] { 1, 2, 3, 4, 5 }, SettingsHelper.AvailableValues(new MpoSettings(), "RunCount"));
            Assert.Equal(Enumerable.Range(1, 15).Select(i => (object)(i / 10.0)), SettingsHelper.AvailableValues(new HearingAidSettings(), "Voltage"));

            Assert.Equal(new object[] { HitStandard.Ansi, HitStandard.Iec }, SettingsHelper.AvailableValues(new GeneralHitSettings(), "Standard"));
            var levelMethods = SettingsHelper.AvailableValues(new WordRecognitionSettings(), "DefaultLevelMethod").ToList();
            Assert.Equal(Enum.GetValues(typeof(DefaultSpeechLevelMethod)).Length - 1, levelMethods.Count);
            Assert.DoesNotContain(DefaultSpeechLevelMethod.Undefined, levelMethods);

            // No settings, no such property, or a plain property: nothing to offer.
            Assert.Null(SettingsHelper.AvailableValues(null, "Standard"));
            Assert.Null(SettingsHelper.AvailableValues(new GeneralHitSettings(), "NoSuchProperty"));
            Assert.Null(SettingsHelper.AvailableValues(new MpoSettings(), "ShowUcl"));
        }

        [Fact]
        public void ExcludedSignalsFollowTheCdRomOfTheRegisteredHardware()
        {
            var settings = new WordRecognitionSettings();
            var excluded = typeof(BaseSpeechSettings).GetProperty("DefaultSignal").GetCustomAttribute<ExcludedValuesAttribute>();
            new TestHardwareManager { IsCdRomAvailable = false }.Register();
            Assert.Equal(new object[] { SignalType.Cd }, excluded.GetValues(settings));
            // SettingsHelper applies exclusions to plain enums only; this property has a list.
            Assert.Contains(SignalType.Cd, SettingsHelper.AvailableValues(settings, "DefaultSignal"));

            new TestHardwareManager { IsCdRomAvailable = true }.Register();
            Assert.Null(excluded.GetValues(settings));
            SuiteProps.Register<IHardwareManager>(null);
            Assert.Null(excluded.GetValues(settings));
        }

        [Fact]
        public void ResolverFindsStaticMembersPrivateMethodsAndAvailableValuesTypes()
        {
            SuiteProps.Register<IHardwareManager>(null);
            AvailableOutputsHelper.Hardware = null;
            Assert.Equal(new object[] { OutputType.Undefined, OutputType.EarSpeaker, OutputType.Playback, OutputType.Free_Field_Left },
                SettingsHelper.AvailableValues(new WordRecognitionSettings(), "DefaultOutputType"));

            using (new TestFolders())
            {
                Assert.Equal(FittingPrescriptionTypeExtensions.GetReigPrescriptionTypes().Cast<object>(),
                    SettingsHelper.AvailableValues(new FittingSettings(), "ReigFittingPrescriptionType"));
                SuiteProps.Register<HearingAidManager>(null);
            }

            // AvailableCOMPorts: the machine's ports sorted (no WMI captions under Mono), null without ports.
            var ports = System.IO.Ports.SerialPort.GetPortNames().OrderBy(p => p).ToList();
            var found = SettingsHelper.AvailableValues(new GSI39Settings(), "PortName");
            if (ports.Count == 0)
            {
                Assert.Null(found);
            }
            else
            {
                Assert.Equal(ports, found.Cast<string>());
            }
        }

        [Fact]
        public void PortsAreFoundByShortNameOrStrictly()
        {
            var ports = new TestPorts("Communications Port (COM3)", "COM10");
            Assert.Equal("Communications Port (COM3)", ports.Find("com3"));
            Assert.Equal("COM10", ports.Find("USB Serial Port (COM10)"));
            Assert.Null(ports.Find("COM1"));
            Assert.True(ports.Contains("COM3"));

            Assert.False(ports.Contains("COM3", true));
            Assert.Equal("COM10", ports.Find("com10", true));

            Assert.Null(ports.Find(null));
            Assert.False(new TestPorts().Contains("COM3"));
        }

        private sealed class TestPorts : AvailableCOMPorts
        {
            public TestPorts(params string[] ports)
            {
                m_values = ports;
            }
        }
    }
}
