/*
 * Exercises per-user module settings loaded through a settings manager. Values saved by one
 * manager come back through a new manager for the same user, and fix-ups run when they are read:
 * emptied test, signal and output lists come back as their defaults, and zeros added to target
 * levels are gone. An old FittingSettings block inside RemSettings.json is moved into
 * FittingSettings on first read, but not once a FittingSettings.cjson file exists under the user
 * settings path. TransducersKeepHeadphones builds its serializer settings by hand, so it checks
 * the type's own rule without the manager.
 */
using System.IO;
using System.Linq;
using Common.Config.TestSettings.Aud.Common;
using Common.Config.TestSettings.Hit;
using Common.Config.TestSettings.Impedance;
using Common.Config.TestSettings.Rem;
using Common.Config.TestSettings.Rem.Fitting;
using Common.Interfaces.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Xunit;

namespace Settings.Tests
{
    public class ModuleSettingsTests
    {
        [Fact]
        public void RootSettingIsSavedAndReadBackByANewManager()
        {
            using (var folders = new TestFolders())
            {
                var user = new TestUser(encrypted: true);
                var manager = folders.NewManager();
                manager.Load(user);
                // Only ShowMpo is changed; everything else keeps its default through the save.
                manager.GetSetting<RemSettings>().LsmSettings.LiveSpeechMapSettings.ShowMpo = true;
                manager.Save();

                var reader = folders.NewManager();
                reader.Load(user);
                var rem = reader.GetSetting<RemSettings>();
                Assert.True(rem.LsmSettings.LiveSpeechMapSettings.ShowMpo);
                // TargetLevels was not touched, so it reads back as the default 50, 65, 80.
                Assert.Equal(new[] { 50, 65, 80 }, rem.RearSettings.TargetLevels);
            }
        }

        [Fact]
        public void EmptyListsAndZeroTargetLevelsAreFixedWhenReadBack()
        {
            using (var folders = new TestFolders())
            {
                var user = new TestUser(encrypted: false);
                var manager = folders.NewManager();
                manager.Load(user);
                var hit = manager.GetSetting<HitSettings>();
                // Each list is emptied before saving, so the reader has to replace it with the
                // defaults asserted below.
                hit.ShownTestSettings.TestsToShow.Clear();
                hit.HitSignalSettings.Signals.Clear();
                var rem = manager.GetSetting<RemSettings>();
                rem.ShownTestSettings.TestsToShow.Clear();
                rem.LsmSettings.ShownTestSettings.TestsToShow.Clear();
                // One zero is appended and another is inserted at the front; after the reload both
                // are gone and only 50, 65, 80 remain.
                rem.RearSettings.TargetLevels.Add(0);
                rem.ReigSettings.TargetLevels.Insert(0, 0);
                rem.LsmSettings.LiveSpeechMapSettings.TargetLevels.Add(0);
                manager.GetSetting<ImpSettings>().ShownTestSettings.TestsToShow.Clear();
                manager.Save();

                var reader = folders.NewManager();
                reader.Load(user);
                hit = reader.GetSetting<HitSettings>();
                // HIT falls back to HITG as its only shown test and to the four noise signals, in
                // this order.
                Assert.Equal(new[] { TestId.Hitg }, hit.ShownTestSettings.TestsToShow.ToArray());
                Assert.Equal(new[] { SignalType.PinkNoise, SignalType.PinkNoiseExtended, SignalType.WhiteNoiseAbove6000Hz, SignalType.WhiteNoiseAbove4000Hz },
                    hit.HitSignalSettings.Signals.ToArray());
                rem = reader.GetSetting<RemSettings>();
                // REM gets six default tests, while its live speech map section gets LSM alone.
                Assert.Equal(new[] { TestId.Reur, TestId.Rear, TestId.Reig, TestId.Reor, TestId.Recd, TestId.Mpo }, rem.ShownTestSettings.TestsToShow.ToArray());
                Assert.Equal(new[] { TestId.Lsm }, rem.LsmSettings.ShownTestSettings.TestsToShow.ToArray());
                Assert.Equal(new[] { 50, 65, 80 }, rem.RearSettings.TargetLevels);
                Assert.Equal(new[] { 50, 65, 80 }, rem.ReigSettings.TargetLevels);
                Assert.Equal(new[] { 50, 65, 80 }, rem.LsmSettings.LiveSpeechMapSettings.TargetLevels);
                Assert.Equal(new[] { TestId.Impedance, TestId.Reflex }, reader.GetSetting<ImpSettings>().ShownTestSettings.TestsToShow.ToArray());

                // A shown-test section without a list gets the default tests too.
                File.WriteAllText(Path.Combine(folders.UserSettingsPath, user.Guid.ToString().ToUpper(), "ImpSettings.json"), "{ \"ShownTestSettings\": { } }");
                // A new manager is needed so the hand-written file is read rather than the setting
                // already in memory.
                reader = folders.NewManager();
                reader.Load(user);
                Assert.Equal(new[] { TestId.Impedance, TestId.Reflex }, reader.GetSetting<ImpSettings>().ShownTestSettings.TestsToShow.ToArray());
            }
        }

        [Fact]
        public void TransducersKeepHeadphones()
        {
            // Replace makes the deserializer build a new list instead of adding to the one the
            // constructor filled, so an empty JSON array really arrives empty and any headphones
            // entry must come from the setting itself.
            var settings = new JsonSerializerSettings
            {
                TypeNameHandling = TypeNameHandling.Auto,
                ObjectCreationHandling = ObjectCreationHandling.Replace,
                Converters = { new StringEnumConverter() }
            };
            Assert.Equal(new[] { OutputType.HeadPhones }, JsonConvert.DeserializeObject<TransducerSettings>("{ \"UsedOutputs\": [] }", settings).UsedOutputs.ToArray());
            // A non-empty list is kept as given; headphones are not added to it.
            Assert.Equal(new[] { OutputType.InsertPhone },
                JsonConvert.DeserializeObject<TransducerSettings>("{ \"UsedOutputs\": [ \"InsertPhone\" ] }", settings).UsedOutputs.ToArray());
        }

        [Fact]
        public void OldFittingBlockOfRemSettingsMovesToFittingSettingsOnce()
        {
            using (var folders = new TestFolders())
            {
                var user = new TestUser(encrypted: false);
                var remFile = Path.Combine(folders.UserSettingsPath, user.Guid.ToString().ToUpper(), "RemSettings.json");
                var manager = folders.NewManager();
                manager.Load(user);
                // The old-format file is written after Load but before the first
                // GetSetting<RemSettings>, and it is still picked up, so the file is read on that
                // first GetSetting.
                File.WriteAllText(remFile, "{ \"FittingSettings\": { \"RearFittingPrescriptionType\": \"NalNonlin\" } }");
                // Reading RemSettings is what carries the old RearFittingPrescriptionType over
                // into FittingSettings.
                manager.GetSetting<RemSettings>();
                Assert.Equal(FittingPrescriptionType.NalNonlin, manager.GetSetting<FittingSettings>().RearFittingPrescriptionType);

                // Nothing was saved, so RemSettings.json still holds the old block; with this
                // FittingSettings.cjson present the block is not applied and the default NalNlv2
                // stays.
                File.WriteAllText(Path.Combine(folders.UserSettingsPath, "FittingSettings.cjson"), "{}");
                var reader = folders.NewManager();
                reader.Load(user);
                reader.GetSetting<RemSettings>();
                Assert.Equal(FittingPrescriptionType.NalNlv2, reader.GetSetting<FittingSettings>().RearFittingPrescriptionType);
            }
        }
    }
}
