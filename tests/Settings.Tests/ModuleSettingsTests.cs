using System.IO;
using System.Linq;
using System.Windows;
using Common.Config.Suite;
using Common.Config.TestSettings;
using Common.Config.TestSettings.Aud.Common;
using Common.Config.TestSettings.Hit;
using Common.Config.TestSettings.Impedance;
using Common.Config.TestSettings.Rem;
using Common.Config.TestSettings.Rem.Fitting;
using Common.Config.TestSettings.Rem.Fitting.Enum;
using Common.Config.TestSettings.Simulators;
using Common.Config.TestSettings.Vo;
using Common.Interfaces.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Seldavex.MvvmTools.Collections.Interfaces;
using Xunit;

namespace Settings.Tests
{
    public class ModuleSettingsTests
    {
        [Fact]
        public void EveryRootSettingIsSavedAndReadBackByANewManager()
        {
            using (var folders = new TestFolders())
            {
                var user = new TestUser(encrypted: true);
                var manager = folders.NewManager();
                manager.Load(user);
                manager.GetSetting<HitSettings>().HitSignalSettings.DefaultSignal = SignalType.WhiteNoise;
                manager.GetSetting<RemSettings>().LsmSettings.LiveSpeechMapSettings.ShowMpo = true;
                manager.GetSetting<ImpSettings>().Device = "Tymp";
                manager.GetSetting<GSI39Settings>().Parity = Parity.Seven_Bits_Odd_Parity;
                manager.GetSetting<MT10Settings>().BaudRate = 9600;
                manager.GetSetting<FittingSettings>().FittingClientSettings.FittingAge = FittingAge.Years5;
                manager.GetSetting<SimSettings>().HlsSettings.DefaultLevel = 55;
                manager.GetSetting<VoSettings>().JpeqQuality = 80;
                manager.GetSetting<GeneralSettings>().DefaultEarside = Earside.Left;
                manager.GetSetting<CalibrationSettings>().OperatorName = "Operator";
                manager.GetSetting<ShownModuleSettings>().ModuleIds.Add(ModuleId.Hit);
                manager.GetSetting<WindowsPositionSettings>().LogWindowPosition.Position = new Rect(1, 2, 300, 400);
                manager.Save();

                var reader = folders.NewManager();
                reader.Load(user);
                Assert.Equal(SignalType.WhiteNoise, reader.GetSetting<HitSettings>().HitSignalSettings.DefaultSignal);
                var rem = reader.GetSetting<RemSettings>();
                Assert.True(rem.LsmSettings.LiveSpeechMapSettings.ShowMpo);
                Assert.Equal(new[] { 50, 65, 80 }, rem.RearSettings.TargetLevels);
                Assert.Equal("Tymp", reader.GetSetting<ImpSettings>().Device);
                Assert.Equal(Parity.Seven_Bits_Odd_Parity, reader.GetSetting<GSI39Settings>().Parity);
                Assert.Equal(9600, reader.GetSetting<MT10Settings>().BaudRate);
                Assert.Equal(FittingAge.Years5, reader.GetSetting<FittingSettings>().FittingClientSettings.FittingAge);
                Assert.Equal(55, reader.GetSetting<SimSettings>().HlsSettings.DefaultLevel);
                Assert.Equal(80, reader.GetSetting<VoSettings>().JpeqQuality);
                Assert.Equal(Earside.Left, reader.GetSetting<GeneralSettings>().DefaultEarside);
                Assert.Equal("Operator", reader.GetSetting<CalibrationSettings>().OperatorName);
                Assert.Equal(new[] { ModuleId.Hit }, reader.GetSetting<ShownModuleSettings>().ModuleIds.ToArray());
                Assert.Equal(new Rect(1, 2, 300, 400), reader.GetSetting<WindowsPositionSettings>().LogWindowPosition.Position);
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
                hit.ShownTestSettings.TestsToShow.Clear();
                hit.HitSignalSettings.Signals.Clear();
                var rem = manager.GetSetting<RemSettings>();
                rem.ShownTestSettings.TestsToShow.Clear();
                rem.LsmSettings.ShownTestSettings.TestsToShow.Clear();
                rem.RearSettings.TargetLevels.Add(0);
                rem.ReigSettings.TargetLevels.Insert(0, 0);
                rem.LsmSettings.LiveSpeechMapSettings.TargetLevels.Add(0);
                manager.GetSetting<ImpSettings>().ShownTestSettings.TestsToShow.Clear();
                manager.Save();

                var reader = folders.NewManager();
                reader.Load(user);
                hit = reader.GetSetting<HitSettings>();
                Assert.Equal(new[] { TestId.Hitg }, hit.ShownTestSettings.TestsToShow.ToArray());
                Assert.Equal(new[] { SignalType.PinkNoise, SignalType.PinkNoiseExtended, SignalType.WhiteNoiseAbove6000Hz, SignalType.WhiteNoiseAbove4000Hz },
                    hit.HitSignalSettings.Signals.ToArray());
                rem = reader.GetSetting<RemSettings>();
                Assert.Equal(new[] { TestId.Reur, TestId.Rear, TestId.Reig, TestId.Reor, TestId.Recd, TestId.Mpo }, rem.ShownTestSettings.TestsToShow.ToArray());
                Assert.Equal(new[] { TestId.Lsm }, rem.LsmSettings.ShownTestSettings.TestsToShow.ToArray());
                Assert.Equal(new[] { 50, 65, 80 }, rem.RearSettings.TargetLevels);
                Assert.Equal(new[] { 50, 65, 80 }, rem.ReigSettings.TargetLevels);
                Assert.Equal(new[] { 50, 65, 80 }, rem.LsmSettings.LiveSpeechMapSettings.TargetLevels);
                Assert.Equal(new[] { TestId.Impedance, TestId.Reflex }, reader.GetSetting<ImpSettings>().ShownTestSettings.TestsToShow.ToArray());
            }
        }

        [Fact]
        public void TransducersKeepHeadphonesAndTestListsReadWithoutTypeNames()
        {
            var settings = new JsonSerializerSettings
            {
                TypeNameHandling = TypeNameHandling.Auto,
                ObjectCreationHandling = ObjectCreationHandling.Replace,
                Converters = { new StringEnumConverter() }
            };
            Assert.Equal(new[] { OutputType.HeadPhones }, JsonConvert.DeserializeObject<TransducerSettings>("{ \"UsedOutputs\": [] }", settings).UsedOutputs.ToArray());
            Assert.Equal(new[] { OutputType.InsertPhone },
                JsonConvert.DeserializeObject<TransducerSettings>("{ \"UsedOutputs\": [ \"InsertPhone\" ] }", settings).UsedOutputs.ToArray());

            var tests = JsonConvert.DeserializeObject<IObservableCollection<TestId>>("[ \"Reig\", \"Hitg\" ]", new RemSettings().GetConverters());
            Assert.Equal(new[] { TestId.Reig, TestId.Hitg }, tests.ToArray());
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
                File.WriteAllText(remFile, "{ \"FittingSettings\": { \"RearFittingPrescriptionType\": \"NalNonlin\" } }");
                manager.GetSetting<RemSettings>();
                Assert.Equal(FittingPrescriptionType.NalNonlin, manager.GetSetting<FittingSettings>().RearFittingPrescriptionType);

                File.WriteAllText(Path.Combine(folders.UserSettingsPath, "FittingSettings.cjson"), "{}");
                var reader = folders.NewManager();
                reader.Load(user);
                reader.GetSetting<RemSettings>();
                Assert.Equal(FittingPrescriptionType.NalNlv2, reader.GetSetting<FittingSettings>().RearFittingPrescriptionType);
            }
        }
    }
}
