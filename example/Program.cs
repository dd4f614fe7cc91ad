// The library's start: does the suite's part (configuration, users) and goes through the settings store jobs.
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Common.Config;
using Common.Config.Suite;
using Common.Config.TestSettings;
using Common.Interfaces.Access;
using Common.Interfaces.Configuration;
using Common.Interfaces.Enums;
using Common.SuiteTools;
using Newtonsoft.Json.Linq;

namespace SettingsExample
{
    /// <summary>
    /// Puts every settings folder under one root: each path property combines the root with a fixed
    /// folder name. Culture and program key are fixed strings, and both crypto transforms are null.
    /// </summary>
    internal class Configuration : IConfiguration
    {
        /// <summary>
        /// Holds whatever string the constructor gets; Main passes Path.GetFullPath of its
        /// argument, so here every derived folder path is absolute.
        /// </summary>
        private readonly string m_root;

        public Configuration(string root)
        {
            m_root = root;
        }

        /// <summary>
        /// Computed on each read, not cached: with a root of /srv/suite this gives
        /// /srv/suite/OemDefaults.
        /// </summary>
        public string OemDefaultSettingsPath => Path.Combine(m_root, "OemDefaults");
        public string DefaultSettingsPath => Path.Combine(m_root, "Defaults");
        public string CommonSettingsPath => Path.Combine(m_root, "Common");
        public string UserSettingsPath => Path.Combine(m_root, "Users");
        public string DataPath => Path.Combine(m_root, "Data");
        public string ProtectedSettingsPath => Path.Combine(m_root, "Protected");
        public string Culture => "en-US";
        public string ProgramKey => "SettingsExample";
        public ICryptoTransform DecryptorTransform => null;
        public ICryptoTransform EncryptorTransform => null;
    }

    /// <summary>
    /// Wraps a GUID as the user's identity; the constructor parses the text with new Guid, which
    /// throws FormatException on a malformed string, and both transforms are null.
    /// </summary>
    internal class User : IUser
    {
        public User(string guid)
        {
            Guid = new Guid(guid);
        }

        public Guid Guid { get; }
        public ICryptoTransform DecryptorTransform => null;
        public ICryptoTransform EncryptorTransform => null;
    }

    internal static class Program
    {
        /// <summary>
        /// Runs the demo top to bottom against one folder: returns 2 when the argument count is not
        /// exactly one and 0 after the last step; an exception from the settings library or from
        /// file access is not caught here.
        /// </summary>
        private static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: mono SettingsExample.exe <folder>");
                return 2;
            }
            // A relative folder is resolved against the current directory, so every configuration
            // path built later is absolute.
            var configuration = new Configuration(Path.GetFullPath(args[0]));
            // Only these four folders are created, each only if missing; OemDefaults and Protected
            // are left as they are.
            foreach (var dir in new[] { configuration.DefaultSettingsPath, configuration.CommonSettingsPath, configuration.UserSettingsPath, configuration.DataPath })
            {
                Directory.CreateDirectory(dir);
            }
            // The suite's installer ships default settings files; write two when the folder has none.
            ShipDefault(configuration, "CalibrationSettings", "{ \"OperatorName\": \"Shipped operator\" }");
            ShipDefault(configuration, "GeneralSettings", "{ \"DefaultEarside\": \"Right\" }");
            SuiteProps.Configuration = configuration;
            // Fixed GUIDs, so every run addresses the same two users; the path printed further
            // down uses A's GUID in upper case.
            var userA = new User("0A0A0A0A-0000-0000-0000-00000000000A");
            var userB = new User("0B0B0B0B-0000-0000-0000-00000000000B");
            var manager = new SettingsManager(configuration);

            // A common setting, merged with Defaults/CalibrationSettings.cjson when the folder has one.
            var calibration = manager.GetSetting<CalibrationSettings>();
            Console.WriteLine($"read CalibrationSettings: CalibrationPeriod={calibration.CalibrationPeriod}, OperatorName={calibration.OperatorName}");
            // Cycles the period through 1 to 24 on each run: 5 becomes 6, 24 becomes 1, 0 becomes
            // 1; a negative value stays negative, -3 becomes -2, since % keeps the sign of its
            // left side.
            calibration.CalibrationPeriod = calibration.CalibrationPeriod % 24 + 1;
            manager.SaveSetting<CalibrationSettings>();
            // The printed path is composed here, not returned by SaveSetting.
            Console.WriteLine($"wrote {Path.Combine(configuration.CommonSettingsPath, "CalibrationSettings.cjson")}: CalibrationPeriod={calibration.CalibrationPeriod}");

            // User settings.
            manager.Load(userA);
            var general = manager.GetSetting<GeneralSettings>();
            Console.WriteLine($"user A GeneralSettings: DefaultEarside={general.DefaultEarside}");
            // Toggles the side for user A: Left becomes Right, and any other value, Right, None or
            // Both, becomes Left.
            general.DefaultEarside = general.DefaultEarside == Earside.Left ? Earside.Right : Earside.Left;
            // The change above is not saved explicitly before switching; reading B and then A
            // again prints what Load did with A's edited object.
            manager.Load(userB);
            Console.WriteLine($"switched to user B: DefaultEarside={manager.GetSetting<GeneralSettings>().DefaultEarside}");
            manager.Load(userA);
            Console.WriteLine($"back to user A: DefaultEarside={manager.GetSetting<GeneralSettings>().DefaultEarside}");
            // The path is built here from the upper-case GUID and printed only; nothing checks
            // that the file exists.
            Console.WriteLine($"wrote {Path.Combine(configuration.UserSettingsPath, userA.Guid.ToString().ToUpper(), "GeneralSettings.json")}");

            // Access levels, kept in AccessLevel.cjson by Save().
            calibration.SetAccessLevel(nameof(CalibrationSettings.CalibrationPeriod), AccessLevel.Service);
            manager.Save();
            // A second SettingsManager on the same configuration is built for the read-back, so
            // the level printed does not come from the objects that manager holds.
            Console.WriteLine($"access level of CalibrationPeriod: {new SettingsManager(configuration).GetSetting<CalibrationSettings>().GetAccessLevel(nameof(CalibrationSettings.CalibrationPeriod))}");

            // Export, then import into the same folders (the manager turns read-only).
            var exportFile = Path.Combine(configuration.DataPath, "export.settings");
            // Export's return value is printed as is, and the file is then read back directly as
            // JSON.
            Console.WriteLine($"export to {exportFile}: {manager.Export(exportFile)}");
            var exported = JObject.Parse(File.ReadAllText(exportFile));
            // Needs CommonSettings and UserSettings as JSON objects at the top of the file; a
            // missing key makes the cast null and the Properties call throw.
            Console.WriteLine($"exported common settings: {string.Join(", ", ((JObject)exported["CommonSettings"]).Properties().Select(p => p.Name))}; " +
                              $"user settings: {string.Join(", ", ((JObject)exported["UserSettings"]).Properties().Select(p => p.Name))}");
            // Import reads the file just written into the same manager; IsReadOnly is printed
            // right after it.
            Console.WriteLine($"import from {exportFile}: {manager.Import(exportFile)}, read-only={manager.IsReadOnly}");
            // Both reads go through the manager after import, the general settings still for user
            // A, the last user loaded.
            Console.WriteLine($"after import: CalibrationPeriod={manager.GetSetting<CalibrationSettings>().CalibrationPeriod}, user A DefaultEarside={manager.GetSetting<GeneralSettings>().DefaultEarside}");
            return 0;
        }

        /// <summary>
        /// Writes the default file only when none exists, so a default edited by hand survives
        /// later runs; the JSON text is not checked here.
        /// </summary>
        private static void ShipDefault(IConfiguration configuration, string name, string json)
        {
            var file = Path.Combine(configuration.DefaultSettingsPath, name + ".cjson");
            if (!File.Exists(file))
            {
                File.WriteAllText(file, json);
                Console.WriteLine($"shipped default {file}: {json}");
            }
        }
    }
}
