/*
 * Checks which values the settings helper offers for a property: the list, range and enum values
 * of several settings classes, and null for a null settings object, an unknown name or a plain
 * property. A second test swaps hardware managers and shows the excluded default signal following
 * the CD-ROM flag. The service registry is a static dictionary, so each registration outlives the
 * test, and the test registers null at its end. The last test gives a fixed port list to a
 * subclass of AvailableCOMPorts and checks lookup by short name, strict lookup, and null or empty
 * input.
 */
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
            // The range runs from 0.1 to 1.5 in steps of 0.1, built as i / 10.0. The comparison is
            // exact, so 0.3 must be the double 3 / 10.0, which differs from 0.1 + 0.1 + 0.1.
            Assert.Equal(Enumerable.Range(1, 15).Select(i => (object)(i / 10.0)), SettingsHelper.AvailableValues(new HearingAidSettings(), "Voltage"));

            Assert.Equal(new object[] { HitStandard.Ansi, HitStandard.Iec }, SettingsHelper.AvailableValues(new GeneralHitSettings(), "Standard"));
            var levelMethods = SettingsHelper.AvailableValues(new WordRecognitionSettings(), "DefaultLevelMethod").ToList();
            // Counting against Enum.GetValues keeps the test valid when members are added. The
            // next assert shows that Undefined is the one value left out.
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
            // Without a CD-ROM the attribute names Cd, and the offered list drops it while keeping
            // Fix before Live.
            Assert.Equal(new object[] { SignalType.Cd }, excluded.GetValues(settings));
            Assert.Equal(new object[] { SignalType.Fix, SignalType.Live }, SettingsHelper.AvailableValues(settings, "DefaultSignal"));

            new TestHardwareManager { IsCdRomAvailable = true }.Register();
            // With a CD-ROM the excluded values are null, not an empty list.
            Assert.Null(excluded.GetValues(settings));
            Assert.Equal(new object[] { SignalType.Fix, SignalType.Live, SignalType.Cd }, SettingsHelper.AvailableValues(settings, "DefaultSignal"));
            // Registering null clears the manager for later tests. With no manager there is also
            // nothing to exclude.
            SuiteProps.Register<IHardwareManager>(null);
            Assert.Null(excluded.GetValues(settings));
        }

        [Fact]
        public void PortsAreFoundByShortNameOrStrictly()
        {
            var ports = new TestPorts("Communications Port (COM3)", "COM10");
            // Matching ignores case and finds the COM name inside the parentheses. The next line
            // shows the same match in the other direction.
            Assert.Equal("Communications Port (COM3)", ports.Find("com3"));
            Assert.Equal("COM10", ports.Find("USB Serial Port (COM10)"));
            // COM10 does not match COM1, so the whole port name is compared, not a prefix.
            Assert.Null(ports.Find("COM1"));
            Assert.True(ports.Contains("COM3"));

            // In strict mode the short name no longer matches the long entry, but a case-only
            // difference still matches.
            Assert.False(ports.Contains("COM3", true));
            Assert.Equal("COM10", ports.Find("com10", true));

            Assert.Null(ports.Find(null));
            Assert.False(new TestPorts().Contains("COM3"));
        }

        private sealed class TestPorts : AvailableCOMPorts
        {
            public TestPorts(params string[] ports)
            {
                // Gives the lookups a fixed list of names to search.
                m_values = ports;
            }
        }
    }
}
