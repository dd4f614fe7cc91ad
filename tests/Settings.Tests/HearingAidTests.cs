using System.IO;
using System.Linq;
using System.Reflection;
using Common.Config.TestSettings.Common;
using Common.Interfaces.Enums;
using Common.Localization.Properties;
using Xunit;

namespace Settings.Tests
{
    // HearingAidManager registers itself process-wide and saves on ProcessExit: managers are only made inside TestFolders.
    public class HearingAidTests
    {
        [Fact]
        public void SavedPresetsAreListedByANewManagerAfterTheDefault()
        {
            using (var folders = new TestFolders())
            {
                var manager = new HearingAidManager();
                // This truncated file sits in the presets folder. The listing below shows it is
                // skipped, not listed and not thrown on.
                File.WriteAllText(Path.Combine(folders.DataPath, "HearingAids", "Broken.haid"), "{ \"Name\": \"Broken\", \"Voltage\": ");
                var twoBand = new HearingAidSettings();
                twoBand.CrossoverFrequencies.Clear();
                twoBand.CrossoverFrequencies.Add(1500);
                manager.SavePreset("Zeta", new HearingAidSettings());
                manager.SavePreset("Alpha two", twoBand);

                var presets = new HearingAidManager().AvailableHearingAidPresets;
                // The default comes first, then saved presets by name. "Zeta" was saved before
                // "Alpha two" but is listed after it.
                Assert.Equal(new[] { Resources.Default, "Alpha two", "Zeta" }, presets.Select(p => p.Name));
                Assert.True(manager.IsDefault(presets[0]));
                // The two-band aid keeps its single crossover frequency (1500) through the save
                // and reload.
                Assert.Equal(new[] { 1500 }, presets[1].CrossoverFrequencies);

                // Saving a loaded preset under a new name keeps the old file.
                manager.SavePreset("Omega", presets[2]);
                Assert.Equal(new[] { Resources.Default, "Alpha two", "Omega", "Zeta" }, new HearingAidManager().AvailableHearingAidPresets.Select(p => p.Name));
            }
        }

        [Fact]
        public void DeletePresetRemovesItsFileButRefusesTheDefault()
        {
            using (var folders = new TestFolders())
            {
                var manager = new HearingAidManager();
                var preset = new HearingAidSettings();
                manager.SavePreset("Gone", preset);
                var file = Path.Combine(folders.DataPath, "HearingAids", "Gone.haid");
                Assert.True(File.Exists(file));

                Assert.True(manager.DeletePreset(preset));
                Assert.False(File.Exists(file));
                // A second delete finds no file and gives false. The default preset is never
                // deleted.
                Assert.False(manager.DeletePreset(preset));
                Assert.False(manager.DeletePreset(manager.GetDefault()));
                Assert.Equal(new[] { Resources.Default }, new HearingAidManager().AvailableHearingAidPresets.Select(p => p.Name));
            }
        }

        [Fact]
        public void SetHearingAidSplitsTheSameSideAidAndJoinsItAgain()
        {
            using (new TestFolders())
            {
                var manager = new HearingAidManager();
                var sameSide = manager.LeftHearingAid;
                // A new manager holds one aid object for both sides.
                Assert.Same(sameSide, manager.RightHearingAid);

                var x = new HearingAidSettings("X") { Voltage = 1.3 };
                manager.SetHearingAid(Earside.Left, x);
                Assert.False(manager.IsSameEarside);
                // The side gets a copy with its own Guid, not the object passed in, while Voltage
                // 1.3 is carried over.
                Assert.NotSame(x, manager.LeftHearingAid);
                Assert.NotEqual(x.Guid, manager.LeftHearingAid.Guid);
                Assert.Equal(1.3, manager.LeftHearingAid.Voltage);
                // The other side keeps the object that was shared before the split.
                Assert.Same(sameSide, manager.RightHearingAid);

                manager.SetHearingAid(Earside.Both, x);
                Assert.True(manager.IsSameEarside);
                Assert.Same(manager.LeftHearingAid, manager.RightHearingAid);
                Assert.Equal("X", manager.RightHearingAid.Name);

                // Split with the same-side aid itself: each side gets its own object.
                manager.SetHearingAid(Earside.Right, manager.LeftHearingAid);
                Assert.NotSame(manager.LeftHearingAid, manager.RightHearingAid);
                manager.SetHearingAid(Earside.None, sameSide);
                Assert.True(manager.IsSameEarside);
                // A null Name shows the joined aid is the former shared one, not "X".
                Assert.Null(manager.LeftHearingAid.Name);

                // A side without an aid of its own gets one, and it is the one the manager keeps.
                Assert.Same(manager.GetHearingAid(Earside.Left), manager.LeftHearingAid);
            }
        }

        [Fact]
        public void ChangedAidLosesItsPresetNameAndIsSavedForTheNextManager()
        {
            using (new TestFolders())
            {
                var manager = new HearingAidManager();
                manager.SetHearingAid(Earside.Left, new HearingAidSettings("Preset") { Voltage = 1.1 });
                // Naming a held aid (SaveAs sets Name, then raises Description) must not clear the name again.
                manager.SavePreset("Kept", manager.RightHearingAid);

                manager.LeftHearingAid.Voltage = 1.4;
                // Changing a value of a named aid clears its preset name.
                Assert.Null(manager.LeftHearingAid.Name);
                // This is the save the suite runs on ProcessExit. The next manager reads what it
                // writes.
                Save(manager, false);

                var next = new HearingAidManager();
                Assert.False(next.IsSameEarside);
                Assert.Equal(1.4, next.LeftHearingAid.Voltage);
                Assert.Null(next.LeftHearingAid.Name);
                // Only the left aid was changed, so the right one keeps its preset name.
                Assert.Equal("Kept", next.RightHearingAid.Name);
            }
        }

        [Fact]
        public void FrequencyListsHaveDefaultsAndSetTheChannels()
        {
            using (var folders = new TestFolders())
            {
                var file = Path.Combine(folders.DataPath, "Bare.haid");
                // The file gives only AgcTestFrequencies. The other lists must fall back to their
                // defaults.
                File.WriteAllText(file, "{ \"Name\": \"Bare\", \"AgcTestFrequencies\": [ 2000 ] }");
                var aid = new HearingAidSettings();
                Assert.True(aid.Load(file));
                Assert.Equal(new[] { 1000, 1600, 2500 }, aid.HfaFrequencies);
                Assert.Equal(new[] { 500, 1000, 2000, 4000 }, aid.CrossoverFrequencies);
                Assert.Equal(new[] { 2000 }, aid.AgcTestFrequencies);
                // Four crossover frequencies split the range into five channels. A one-channel
                // circuit gives one, whatever the list holds.
                Assert.Equal(5, aid.NumberOfChannels);
                aid.CircuitType = HiCircuitType.HiOneChannel;
                Assert.Equal(1, aid.NumberOfChannels);
            }
        }

        // Save(bool force) is private; the suite runs it on AppDomain.ProcessExit. The test calls it by reflection.
        private static void Save(HearingAidManager manager, bool force)
        {
            typeof(HearingAidManager).GetMethod("Save", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(manager, new object[] { force });
        }
    }
}
