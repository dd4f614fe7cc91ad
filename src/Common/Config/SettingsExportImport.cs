/*
 * Bundles the setting files from the common settings directory and the current user's directory
 * into one encrypted export file, and writes such a bundle back out as individual setting files.
 * Export gathers files through Populate, which filters them by SettingFlags and optional module
 * ids. Import splits a bundle and passes each half to Save, which writes through temp files and
 * restores from a backup folder if any write fails. TryExpandDefaults uses the private Import
 * overload to expand the first OEM defaults bundle into its own folder, then deletes the bundle.
 */
using Common.Interfaces.Access;
using Common.Interfaces.Configuration;
using Common.Interfaces.Enums;
using Common.Interfaces.Setup;
using Common.SuiteTools;
using Seldavex.MvvmTools.Helpers.Implementations;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

namespace Common.Config
{
    public class SettingsExportImport
    {
        private class SettingsExportData
        {
            public int Version { get; set; } = 1;
            /// <summary>
            /// Keys are setting file names without extension; Save rejects any key that is not a
            /// plain file name.
            /// </summary>
            public Dictionary<string, JObject> CommonSettings { get; set; } = new Dictionary<string, JObject>();
            public Dictionary<string, JObject> UserSettings { get; set; } = new Dictionary<string, JObject>();
        }

        private readonly SettingsManager m_settingsManager;

        public SettingsExportImport(SettingsManager settingsManager) => m_settingsManager = settingsManager;

        private IConfiguration Configuration => m_settingsManager.Configuration;
        /// <summary>
        /// Returns false without writing anything when no file passes the filters. User settings
        /// come from a folder named by the user's upper-case Guid, and when the user has no
        /// DecryptorTransform they are read as plain .json files.
        /// </summary>
        public bool Export(string filePath, ModuleId[] moduleIds = null)
        {
            var data = new SettingsExportData();
            Populate(data.CommonSettings, Configuration.CommonSettingsPath, moduleIds);
            if (m_settingsManager.User is IUser user)
                Populate(data.UserSettings, Path.Combine(Configuration.UserSettingsPath, user.Guid.ToString().ToUpper()), moduleIds, user.DecryptorTransform,
                         user.DecryptorTransform == null);

            if (data.CommonSettings.Count == 0 && data.UserSettings.Count == 0)
                return false;

            // The whole bundle is encrypted with the configuration's encryptor, however the source
            // files were stored.
            return JsonTools.Save(data, filePath, Configuration.EncryptorTransform, JsonTools.Flags.NoBackup);
        }

        /// <summary>
        /// Reads only top-level files: .cjson files are decrypted with the given transform or the
        /// configuration's decryptor, while plain mode reads unencrypted .json files.
        /// </summary>
        private void Populate(Dictionary<string, JObject> list, string dir, ModuleId[] moduleIds = null, ICryptoTransform cryptoTransform = null, bool plain = false)
        {
            var files = Directory.EnumerateFiles(dir, plain ? "*.json" : "*.cjson", SearchOption.TopDirectoryOnly);
            foreach (var filePath in files)
            {
                using (var reader = CryptoFileHelper.CreateStreamReader(filePath, plain ? null : cryptoTransform ?? Configuration.DecryptorTransform))
                using (var jreader = new JsonTextReader(reader))
                {
                    JObject jObj = null;
                    // A file that fails to deserialize, or is not a JSON object, is skipped
                    // instead of aborting the export.
                    try
                    {
                        jObj = JsonTools.DefaultSerializer(Formatting.None, m_settingsManager.Converters.ToArray())
                               .Deserialize(jreader) as JObject;
                    }
                    catch //file is encrypted or corrupt
                    { }

                    if (jObj == null) continue;

                    var flags = jObj["SettingFlags"]?.ToObject<SettingFlags>() ?? SettingFlags.None;

                    // A file without a SettingFlags property counts as None and is never exported.
                    if (flags == SettingFlags.None || flags.HasFlag(SettingFlags.DoNotExport)) continue; //dont export this setting

                    // Example: if moduleIds contains Undefined, both non-module settings and
                    // module settings with no module id pass. If it lacks Undefined, only module
                    // settings whose id is in the list pass.
                    if (moduleIds != null)
                    {
                        if (flags.HasFlag(SettingFlags.ModuleSetting))
                        {
                            var moduleId = jObj["SettingModuleId"]?.ToObject<ModuleId>() ?? ModuleId.Undefined;
                            if (!moduleIds.Contains(moduleId)) continue;
                        }
                        else if (!moduleIds.Contains(ModuleId.Undefined))
                            continue;
                    }

                    list.Add(Path.GetFileNameWithoutExtension(filePath), jObj);
                }
            }
        }
        public bool Import(string filePath) => Import(filePath, null);
        /// <summary>
        /// A null saveDirectory writes to the live common and user paths. A non-empty one puts both
        /// halves into that folder, encrypted with the configuration's encryptor.
        /// </summary>
        private bool Import(string filePath, string saveDirectory)
        {
            var data = new SettingsExportData();

            if (!JsonTools.Load(data, filePath, Configuration.DecryptorTransform, JsonTools.Flags.NoBackup))
            {
                // A load failure that came with an exception is rethrown; any other failure
                // returns false.
                if (JsonTools.LastException != null)
                    throw JsonTools.LastException;
                return false;
            }

            if (data.CommonSettings.Count == 0 && data.UserSettings.Count == 0)
                return false;

            if (data.CommonSettings.Count != 0)
                Save(data.CommonSettings, saveDirectory ?? Configuration.CommonSettingsPath);

            var factoryMode = !string.IsNullOrEmpty(saveDirectory);


            // Outside factory mode and with no current user, user settings are dropped, yet the
            // import still returns true.
            if (data.UserSettings.Count != 0)
            {
                if (factoryMode)
                    Save(data.UserSettings, saveDirectory);
                else if (m_settingsManager.User is IUser user)
                    Save(data.UserSettings, saveDirectory ?? Path.Combine(Configuration.UserSettingsPath, user.Guid.ToString().ToUpper()),
                         user.EncryptorTransform, user.DecryptorTransform == null);
            }

            return true;
        }

        /// <summary>
        /// Every name is checked before any file is touched, so an invalid key leaves the directory
        /// unchanged.
        /// </summary>
        private void Save(Dictionary<string, JObject> list, string dir, ICryptoTransform cryptoTransform = null, bool plain = false)
        {
            var invalidKey = list.Keys.FirstOrDefault(key => !IsPlainFileName(key));
            if (invalidKey != null)
                throw new InvalidDataException($"Invalid setting name '{invalidKey}'");

            // Files being replaced are moved into a Backup subfolder. If any step throws, each
            // backed-up file is copied back over its original and the exception is rethrown.
            var backupDir = Path.Combine(dir, "Backup");
            FileHelper.CreateDirectory(backupDir);
            try
            {
                foreach (var pair in list)
                {
                    var filePath = Path.Combine(dir, pair.Key + (plain ? ".json" : ".cjson"));
                    // Each value is written to a _temp file first, so the existing file is only
                    // displaced after the new content exists on disk.
                    if (JsonTools.Save(pair.Value, filePath + "_temp", plain ? null : cryptoTransform ?? Configuration.EncryptorTransform,
                                       JsonTools.Flags.NoBackup))
                    {
                        if (File.Exists(filePath))
                        {
                            try
                            {
                                var backupPath = Path.Combine(backupDir, Path.GetFileName(filePath));
                                if (File.Exists(backupPath))
                                    File.Delete(backupPath);
                                File.Move(filePath, backupPath);
                            }
                            catch (Exception)
                            {
                                // If moving the old file into the backup folder fails, the temp
                                // file is removed before rethrowing.
                                File.Delete(filePath + "_temp");
                                throw;
                            }
                        }
                        File.Move(filePath + "_temp", filePath);
                    }
                    else
                        throw JsonTools.LastException ?? new Exception("Cannot save settings");
                }

            }
            catch
            {
                foreach (var backupPath in Directory.EnumerateFiles(backupDir))
                    File.Copy(backupPath, Path.Combine(dir, Path.GetFileName(backupPath)), true);
                throw;
            }
            finally
            {
                try
                {
                    // The backup folder is removed on both success and failure, and errors while
                    // removing it are ignored.
                    Directory.Delete(backupDir, true);
                }
                catch { }
            }
        }

        /// <summary>
        /// Rejects empty names, names containing invalid file-name characters (which include path
        /// separators), and the "." and ".." entries, so a key cannot point outside dir.
        /// </summary>
        private static bool IsPlainFileName(string name)
        {
            return !string.IsNullOrEmpty(name)
                   && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0
                   && name != "." && name != "..";
        }

        /// <summary>
        /// Returns true only when a *.settings file in the OEM defaults folder was imported and
        /// then deleted. A missing folder, no such file, or any exception gives false, and only the
        /// first enumerated file is used.
        /// </summary>
        public static bool TryExpandDefaults(SettingsManager settingsManager)
        {
            try
            {
                var dir = settingsManager.Configuration.OemDefaultSettingsPath;
                if (!Directory.Exists(dir)) return false;
                var path = Directory.EnumerateFiles(dir, "*.settings")?.FirstOrDefault();

                if (string.IsNullOrEmpty(path)) return false;
                var exportImport = new SettingsExportImport(settingsManager);
                // Passing dir as saveDirectory expands the bundle's common and user settings as
                // files into the defaults folder itself.
                if (exportImport.Import(path, dir))
                {
                    File.Delete(path);
                    return true;
                }
            }
            catch (Exception)
            {
            }

            return false;
        }
    }
}
