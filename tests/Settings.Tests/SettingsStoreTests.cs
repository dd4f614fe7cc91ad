/*
 * Covers the settings manager's storage: saving to and loading from the common and per-user
 * folders, merging shipped defaults, encryption, the checks that block saving, switching users,
 * export and import, and per-property access levels. Each test works inside a TestFolders scope
 * and checks either files on disk or a second, new manager, so values have to come back from
 * storage. Defaults come from the default folder and its region and culture subfolders. A
 * DefaultSettingsDates file records which default files were merged, so a file is merged again
 * only when its write time is newer.
 */
using System;
using System.IO;
using System.Linq;
using Common.Config;
using Common.Config.Suite;
using Common.Config.TestSettings;
using Common.Config.TestSettings.Hit;
using Common.Config.TestSettings.Rem;
using Common.Interfaces.Enums;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Settings.Tests
{
    public class SettingsStoreTests
    {
        [Fact]
        public void SavedSettingIsReadBackByANewManager()
        {
            using (var folders = new TestFolders())
            {
                var manager = folders.NewManager();
                var calibration = manager.GetSetting<CalibrationSettings>();
                // 12 is the period when there is no saved file and no shipped default.
                Assert.Equal(12, calibration.CalibrationPeriod);
                calibration.CalibrationPeriod = 18;
                Assert.True(manager.SaveSetting<CalibrationSettings>());
                // Common settings are written as .cjson in the common settings folder.
                Assert.True(File.Exists(Path.Combine(folders.CommonSettingsPath, "CalibrationSettings.cjson")));

                Assert.Equal(18, folders.NewManager().GetSetting<CalibrationSettings>().CalibrationPeriod);
            }
        }

        #region Load

        [Fact]
        public void ShippedDefaultsAreMergedUnderSavedValuesAndAgainWhenNewer()
        {
            using (var folders = new TestFolders())
            {
                var defaultFile = Path.Combine(folders.DefaultSettingsPath, "CalibrationSettings.cjson");
                // Shipped defaults in the default folder fill a setting that has no saved file
                // yet.
                File.WriteAllText(defaultFile, "{ \"CalibrationPeriod\": 6, \"OperatorName\": \"Shipped\" }");
                var manager = folders.NewManager();
                var calibration = manager.GetSetting<CalibrationSettings>();
                Assert.Equal(6, calibration.CalibrationPeriod);
                Assert.Equal("Shipped", calibration.OperatorName);
                calibration.CalibrationPeriod = 18;
                // Clearing OperatorName to null shows whether a value the user cleared gets
                // refilled from the same default.
                calibration.OperatorName = null;
                manager.Save();
                // Saving also records the default file's date, which is what stops the same file
                // being merged twice.
                Assert.True(File.Exists(Path.Combine(folders.CommonSettingsPath, "DefaultSettingsDates.cjson")));

                // The same default file is not merged again.
                calibration = folders.NewManager().GetSetting<CalibrationSettings>();
                Assert.Null(calibration.OperatorName);
                Assert.Equal(18, calibration.CalibrationPeriod);

                // A newer default file is merged under the saved values.
                File.SetLastWriteTime(defaultFile, DateTime.Now.AddMinutes(1));
                // Merged under the saved values: the saved 18 stays, while the cleared
                // OperatorName is filled again from the defaults.
                calibration = folders.NewManager().GetSetting<CalibrationSettings>();
                Assert.Equal("Shipped", calibration.OperatorName);
                Assert.Equal(18, calibration.CalibrationPeriod);
            }
        }

        [Fact]
        public void CultureDefaultsWinOverRegionAndPlainDefaults()
        {
            using (var folders = new TestFolders(culture: "en-US"))
            {
                // US is the region part of en-US.
                Directory.CreateDirectory(Path.Combine(folders.DefaultSettingsPath, "US"));
                File.WriteAllText(Path.Combine(folders.DefaultSettingsPath, "US", "CalibrationSettings.cjson"), "{ \"OperatorName\": \"Region\" }");
                // Region defaults without plain defaults are used alone.
                Assert.Equal("Region", folders.NewManager().GetSetting<CalibrationSettings>().OperatorName);

                // The common file is removed before each new read, so the next manager loads from
                // the defaults instead of from the common file.
                File.Delete(Path.Combine(folders.CommonSettingsPath, "CalibrationSettings.cjson"));
                File.WriteAllText(Path.Combine(folders.DefaultSettingsPath, "CalibrationSettings.cjson"),
                    "{ \"CalibrationPeriod\": 6, \"OperatorName\": \"Plain\" }");
                // Region and plain defaults are combined: the region's OperatorName wins and
                // CalibrationPeriod comes from the plain file.
                var calibration = folders.NewManager().GetSetting<CalibrationSettings>();
                Assert.Equal("Region", calibration.OperatorName);
                Assert.Equal(6, calibration.CalibrationPeriod);

                // A folder named by the full culture wins over the region folder.
                Directory.CreateDirectory(Path.Combine(folders.DefaultSettingsPath, "en-US"));
                File.WriteAllText(Path.Combine(folders.DefaultSettingsPath, "en-US", "CalibrationSettings.cjson"), "{ \"OperatorName\": \"Culture\" }");
                File.Delete(Path.Combine(folders.CommonSettingsPath, "CalibrationSettings.cjson"));
                Assert.Equal("Culture", folders.NewManager().GetSetting<CalibrationSettings>().OperatorName);
            }
        }

        #endregion

        #region Save

        [Fact]
        public void EncryptedSettingIsNotPlainJsonAndReadsBack()
        {
            using (var folders = new TestFolders(encrypted: true))
            {
                var manager = folders.NewManager();
                manager.GetSetting<CalibrationSettings>().OperatorName = "Secret operator";
                Assert.True(manager.SaveSetting<CalibrationSettings>());

                // The operator name must not appear as UTF-8 text in the raw bytes, yet a new
                // manager reads it back.
                var bytes = File.ReadAllBytes(Path.Combine(folders.CommonSettingsPath, "CalibrationSettings.cjson"));
                Assert.DoesNotContain("Secret operator", System.Text.Encoding.UTF8.GetString(bytes));
                Assert.Equal("Secret operator", folders.NewManager().GetSetting<CalibrationSettings>().OperatorName);
            }
        }

        [Fact]
        public void NothingIsWrittenWhenSavingIsNotAllowed()
        {
            using (var folders = new TestFolders())
            {
                var manager = folders.NewManager();
                var calibration = manager.GetSetting<CalibrationSettings>();
                var file = Path.Combine(folders.CommonSettingsPath, "CalibrationSettings.cjson");

                // Three separate checks each make SaveSetting return false: the manager's
                // IsReadOnly, the setting's IsSettingReadOnly, and a CanSaveSettings predicate
                // that rejects the setting.
                manager.IsReadOnly = true;
                Assert.False(manager.SaveSetting(calibration));
                manager.IsReadOnly = false;
                calibration.IsSettingReadOnly = true;
                Assert.False(manager.SaveSetting(calibration));
                calibration.IsSettingReadOnly = false;
                manager.CanSaveSettings = s => !(s is CalibrationSettings);
                Assert.False(manager.SaveSetting(calibration));
                // None of the refused saves left a file behind.
                Assert.False(File.Exists(file));
                Assert.False(manager.SaveSetting(manager.GetSetting<GeneralSettings>()));

                // With the predicate set to null, the setting is saved again and the file appears.
                manager.CanSaveSettings = null;
                Assert.True(manager.SaveSetting(calibration));
                Assert.True(File.Exists(file));
            }
        }

        #endregion

        #region Per-user

        [Fact]
        public void UserSettingsFollowTheLoadedUser()
        {
            using (var folders = new TestFolders())
            {
                // A shipped default of Right lets the test tell the default apart from userA's
                // Left.
                File.WriteAllText(Path.Combine(folders.DefaultSettingsPath, "GeneralSettings.cjson"), "{ \"DefaultEarside\": \"Right\" }");
                var userA = new TestUser(encrypted: false);
                var userB = new TestUser(encrypted: true);
                var manager = folders.NewManager();
                manager.Load(userA);
                manager.GetSetting<GeneralSettings>().DefaultEarside = Earside.Left;

                // Loading userB does not lose userA's unsaved change: userB sees the shipped
                // Right, and switching back to userA shows Left again.
                manager.Load(userB);
                Assert.Equal(Earside.Right, manager.GetSetting<GeneralSettings>().DefaultEarside);
                manager.Load(userA);
                Assert.Equal(Earside.Left, manager.GetSetting<GeneralSettings>().DefaultEarside);
                // Log out, then save: each user's settings and default dates are saved when the next one is loaded.
                manager.Load(null);
                manager.Save();

                var userADir = Path.Combine(folders.UserSettingsPath, userA.Guid.ToString().ToUpper());
                var userBDir = Path.Combine(folders.UserSettingsPath, userB.Guid.ToString().ToUpper());
                // The plain user's file is written as .json and the encrypted user's as .cjson.
                Assert.True(File.Exists(Path.Combine(userADir, "GeneralSettings.json")));
                Assert.True(File.Exists(Path.Combine(userBDir, "GeneralSettings.cjson")));
                Assert.True(File.Exists(Path.Combine(userBDir, "DefaultSettingsDates.cjson")));
                // userB never changed DefaultEarside, so the shipped value is not written into its
                // file.
                Assert.DoesNotContain("DefaultEarside", File.ReadAllText(Path.Combine(userBDir, "GeneralSettings.cjson")));

                var next = folders.NewManager();
                next.Load(userA);
                Assert.Equal(Earside.Left, next.GetSetting<GeneralSettings>().DefaultEarside);
            }
        }

        #endregion

        #region Export / import

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ModuleExportLeavesOutOtherModulesAndImportRestoresReadOnly(bool usersHaveKeys)
        {
            // The same flag is used for the importing user below, so users with and without keys
            // are both covered.
            var user = new TestUser(usersHaveKeys);
            // The export file lives in the system temp folder, outside both TestFolders scopes, so
            // it outlives the source scope and is deleted in finally.
            var exportFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".settings");
            using (var source = new TestFolders())
            {
                var manager = source.NewManager();
                manager.Load(user);
                manager.GetSetting<HitSettings>().GeneralHitSettings.SmoothIndex = 9;
                manager.GetSetting<RemSettings>();
                manager.GetSetting<CalibrationSettings>().OperatorName = "Not exported";
                // Secret.cjson is a Hit module setting flagged DoNotExport, so it must stay out of
                // the export.
                File.WriteAllText(Path.Combine(source.CommonSettingsPath, "Secret.cjson"),
                    "{ \"SettingFlags\": \"DoNotExport, ModuleSetting\", \"SettingModuleId\": \"Hit\" }");

                // Only the Hit module is exported.
                Assert.True(manager.Export(exportFile, new[] { ModuleId.Hit }));
            }
            try
            {
                var exported = JObject.Parse(File.ReadAllText(exportFile));
                // CommonSettings is empty: CalibrationSettings is not part of the Hit module, and
                // Secret is flagged out.
                Assert.Empty((JObject)exported["CommonSettings"]);
                // RemSettings was loaded but belongs to another module, so HitSettings is the only
                // user setting exported.
                Assert.Equal(new[] { "HitSettings" }, ((JObject)exported["UserSettings"]).Properties().Select(p => p.Name));

                using (var target = new TestFolders())
                {
                    var manager = target.NewManager();
                    manager.Load(new TestUser(usersHaveKeys));
                    // A successful import also switches the manager to read-only.
                    Assert.True(manager.Import(exportFile));
                    Assert.True(manager.IsReadOnly);
                    Assert.Equal(9, manager.GetSetting<HitSettings>().GeneralHitSettings.SmoothIndex);
                }
            }
            finally
            {
                File.Delete(exportFile);
            }
        }

        [Fact]
        public void FailedImportPutsBackTheSettingsItReplaced()
        {
            using (var folders = new TestFolders())
            {
                var manager = folders.NewManager();
                manager.GetSetting<CalibrationSettings>().CalibrationPeriod = 18;
                manager.Save();
                var file = Path.Combine(folders.DataPath, "two.settings");
                // The file holds two common settings; the first would change the period from 18 to
                // 24.
                File.WriteAllText(file, "{ \"CommonSettings\": { \"CalibrationSettings\": { \"CalibrationPeriod\": 24 }, \"Blocked\": { } } }");
                // The second setting cannot be written: a folder stands where its temporary file goes.
                Directory.CreateDirectory(Path.Combine(folders.CommonSettingsPath, "Blocked.cjson_temp"));

                // Writing the second setting fails, so the import as a whole reports false.
                Assert.False(manager.Import(file));
                // The saved period 18 is read back by a new manager, so the setting the import had
                // already replaced was restored on disk.
                Assert.Equal(18, folders.NewManager().GetSetting<CalibrationSettings>().CalibrationPeriod);
            }
        }

        [Fact]
        public void ImportRefusesSettingNamesThatAreNotPlainFileNames()
        {
            using (var folders = new TestFolders())
            {
                var file = Path.Combine(folders.DataPath, "bad.settings");
                // A setting name with a path part in it must not become a file outside the
                // settings folder.
                File.WriteAllText(file, "{ \"CommonSettings\": { \"../Escaped\": { \"SettingFlags\": \"Option\" } } }");
                var manager = folders.NewManager();
                // The whole import is refused, and the manager is not switched to read-only.
                Assert.False(manager.Import(file));
                Assert.False(manager.IsReadOnly);
                // Nothing was written one level up, under the root.
                Assert.False(File.Exists(Path.Combine(folders.Root, "Escaped.cjson")));
            }
        }

        [Fact]
        public void SettingsFileInTheOemFolderIsExpandedIntoDefaults()
        {
            using (var folders = new TestFolders())
            {
                var file = Path.Combine(folders.OemDefaultSettingsPath, "factory.settings");
                // A .settings file placed in the OEM default folder is unpacked when a manager is
                // created.
                File.WriteAllText(file, "{ \"CommonSettings\": { \"CalibrationSettings\": { \"SettingFlags\": \"OutsiderSetting\", \"CalibrationPeriod\": 24 } } }");

                var manager = folders.NewManager();
                // The bundle file is removed, each setting in it becomes its own .cjson default,
                // and its value is used.
                Assert.False(File.Exists(file));
                Assert.True(File.Exists(Path.Combine(folders.OemDefaultSettingsPath, "CalibrationSettings.cjson")));
                Assert.Equal(24, manager.GetSetting<CalibrationSettings>().CalibrationPeriod);
            }
        }

        #endregion

        #region Access levels

        [Fact]
        public void ClassLevelIsTheFloorAndForcedLevelAlwaysWins()
        {
            using (var folders = new TestFolders())
            {
                var calibration = folders.NewManager().GetSetting<CalibrationSettings>();
                // OperatorName gets L1 with no second argument, and Service when Service is passed
                // as the second argument.
                Assert.Equal(AccessLevel.L1, calibration.GetAccessLevel(nameof(CalibrationSettings.OperatorName)));
                Assert.Equal(AccessLevel.Service, calibration.GetAccessLevel(nameof(CalibrationSettings.OperatorName), AccessLevel.Service));

                var advanced = new AdvancedSettings();
                // CheckForUpdates set to None still reads as ReadOnlyEngineer, even with Developer
                // passed.
                advanced.SetAccessLevel(nameof(AdvancedSettings.CheckForUpdates), AccessLevel.None);
                Assert.Equal(AccessLevel.ReadOnlyEngineer, advanced.GetAccessLevel(nameof(AdvancedSettings.CheckForUpdates), AccessLevel.Developer));
            }
        }

        [Fact]
        public void SetAccessLevelSurvivesSaveForTheNextManager()
        {
            using (var folders = new TestFolders())
            {
                var manager = folders.NewManager();
                // Save stores a level set on a single property in AccessLevel.cjson, and a new
                // manager reads it back.
                manager.GetSetting<CalibrationSettings>().SetAccessLevel(nameof(CalibrationSettings.CalibrationPeriod), AccessLevel.Service);
                manager.Save();
                Assert.True(File.Exists(Path.Combine(folders.CommonSettingsPath, "AccessLevel.cjson")));

                var calibration = folders.NewManager().GetSetting<CalibrationSettings>();
                Assert.Equal(AccessLevel.Service, calibration.GetAccessLevel(nameof(CalibrationSettings.CalibrationPeriod)));
                // Properties with no level of their own keep L1.
                Assert.Equal(AccessLevel.L1, calibration.GetAccessLevel(nameof(CalibrationSettings.CalibrationWarningPeriod)));
            }
        }

        #endregion
    }
}
