/*
 * Keeps one instance per root settings type and loads it lazily on the first GetSetting, from a
 * JSON file in the common folder or, for types marked UserSpecific, in a per-user folder named by
 * the user's upper-case Guid. When a type's default file has a last-write time other than the one
 * recorded in a date table, its defaults are merged under the saved values and the result is
 * written back. Load(user) saves the previous user's user-specific settings, then reloads them for
 * the new user. The constructor registers the access-level manager that Settings.GetAccessLevel
 * resolves, so it must run before settings ask for access levels. Import reloads everything and
 * makes the manager read-only.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Windows;
using Common.Config.Attributes;
using Common.Interfaces.Access;
using Common.Interfaces.Configuration;
using Common.Interfaces.Enums;
using Common.Interfaces.Setup;
using Common.SuiteTools;
using Seldavex.MvvmTools.Collections;
using Seldavex.MvvmTools.Helpers.Implementations;
using Seldavex.MvvmTools.Services;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace Common.Config
{
    public class SettingsManager : ISettingsManager
    {
        #region Constants

        /// <summary>
        /// The same file name is used for the common date table and for each user's table in that
        /// user's folder.
        /// </summary>
        private const string DefaultSettingsDatesFile = "DefaultSettingsDates.cjson";

        #endregion

        #region Public Data Members

        /// <summary>
        /// These static switches are read when the constructor runs and on each load or save, so
        /// set them before creating the manager.
        /// </summary>
        public static bool UseAccessLevels = true;

        public static bool UseDefaultDates = true;

        #endregion

        #region Private Data Members

        private readonly IConfiguration m_configuration;

        private readonly SettingsAccessLevelManager m_settingsAccessLevelManager;

        /// <summary>
        /// The cache holds one instance per exact settings type. Reloads populate these instances
        /// in place, so callers holding a reference see the new values.
        /// </summary>
        private readonly Dictionary<Type, IRootSettings> m_settings = new Dictionary<Type, IRootSettings>();

        private readonly List<JsonConverter> m_converters =
            new List<JsonConverter> { new StringEnumConverter() };

        /// <summary>
        /// These tables hold the last-write times of default files, keyed by setting file name: one
        /// for common settings and one for the current user. The Changed flags mark tables that
        /// Save or a user switch must write back.
        /// </summary>
        private Dictionary<string, DateTime> m_defaultSettingsDates;
        private Dictionary<string, DateTime> m_userDefaultSettingsDates;
        private bool m_defaultSettingsDatesChanged;
        private bool m_userDefaultSettingsDatesChanged;

        #endregion

        #region Default Settings
        /// <summary>
        /// Looks in the OEM defaults folder first and falls back to the regular defaults folder.
        /// The name may carry a culture or region subfolder. A missing file, or any exception while
        /// decrypting or reading, yields null.
        /// </summary>
        private string ReadDefaultSettingText<T>(string name, string subDir = null)
        {
            try
            {
                var defaultFile = Path.Combine(m_configuration.OemDefaultSettingsPath, name + ".cjson");
                if (!File.Exists(defaultFile))
                {
                    defaultFile = Path.Combine(m_configuration.DefaultSettingsPath, name + ".cjson");
                }
                if (File.Exists(defaultFile))
                {
                    using (var reader = CryptoFileHelper.CreateStreamReader(defaultFile, m_configuration.DecryptorTransform))
                    {
                        return reader.ReadToEnd();
                    }
                }
            }
            catch
            {
            }
            return null;
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Registration comes first because TryExpandDefaults receives this manager. When
        /// UseAccessLevels is false, no access-level manager is created here, and
        /// Settings.GetAccessLevel then returns None unless the class attribute is forced.
        /// </summary>
        public SettingsManager(IConfiguration configuration)
        {
            SeldavexServiceProvider.Register<ISettingsManager>(this);
            m_configuration = configuration;
            if (UseAccessLevels)
            {
                m_settingsAccessLevelManager = new SettingsAccessLevelManager(Path.Combine(m_configuration.CommonSettingsPath, "AccessLevel.cjson"));
                SeldavexServiceProvider.Register<ISettingsAccessLevelManager>(m_settingsAccessLevelManager);
            }
            SettingsExportImport.TryExpandDefaults(this);
        }

        #endregion

        #region Properties

        /// <summary>
        /// The field is assigned before LoadJson reads this property, so that inner access returns
        /// the new dictionary instead of loading again.
        /// </summary>
        private Dictionary<string, DateTime> DefaultSettingsDates
        {
            get
            {
                if (m_defaultSettingsDates == null)
                {
                    m_defaultSettingsDates = new Dictionary<string, DateTime>();
                    if (File.Exists(Path.Combine(m_configuration.CommonSettingsPath, DefaultSettingsDatesFile)))
                    {
                        LoadJson(Path.Combine(m_configuration.CommonSettingsPath, DefaultSettingsDatesFile),
                            DefaultSettingsDates);
                    }
                }
                return m_defaultSettingsDates;
            }
        }

        public bool IsReadOnly { get; set; }

        internal IConfiguration Configuration => m_configuration;

        internal List<JsonConverter> Converters => m_converters;

        public IUser User { get; set; }


        #endregion

        #region Load/Save

        /// <summary>
        /// Passing the same user object again does nothing. The outgoing user's user-specific
        /// settings and date table are saved before User changes, unless the manager is read-only.
        /// A null user ends the method after clearing User, so the cached user-specific instances
        /// keep the previous values.
        /// </summary>
        public void Load(IUser user)
        {
            if (User != user)
            {
                if (!IsReadOnly)
                {
                    foreach (var setting in m_settings.Values)
                    {
                        if (setting.GetType().IsDefined(typeof(UserSpecificAttribute)))
                        {
                            SaveSetting(setting);
                        }
                    }
                    if (UseDefaultDates && m_userDefaultSettingsDates != null && m_userDefaultSettingsDatesChanged)
                    {
                        SaveJson(Path.Combine(m_configuration.UserSettingsPath, User.Guid.ToString().ToUpper(), DefaultSettingsDatesFile),
                            m_userDefaultSettingsDates, User.EncryptorTransform ?? m_configuration.EncryptorTransform);
                        m_userDefaultSettingsDatesChanged = false;
                    }
                }
                User = user;
                if (User == null)
                {
                    return;
                }
                var userSettingsPath = Path.Combine(m_configuration.UserSettingsPath, user.Guid.ToString().ToUpper());
                // No folder is created for an empty Guid; SaveSetting also refuses to write for
                // such a user.
                if (!Directory.Exists(userSettingsPath) && user.Guid != Guid.Empty)
                {
                    FileHelper.CreateDirectory(userSettingsPath, false);
                }
                if (UseDefaultDates)
                {
                    if (m_userDefaultSettingsDates == null)
                    {
                        m_userDefaultSettingsDates = new Dictionary<string, DateTime>();
                    }
                    else
                    {
                        // The table is cleared rather than replaced so the previous user's file
                        // dates cannot make NeedDefaults skip defaults for the new user.
                        m_userDefaultSettingsDates.Clear();
                    }
                    if (File.Exists(Path.Combine(userSettingsPath, DefaultSettingsDatesFile)))
                    {
                        LoadJson(Path.Combine(userSettingsPath, DefaultSettingsDatesFile),
                            m_userDefaultSettingsDates, user.DecryptorTransform);
                    }
                }

                foreach (var setting in m_settings.Values)
                {
                    if (setting.GetType().IsDefined(typeof(UserSpecificAttribute)))
                    {
                        // LoadSetting passes the cached instance in, so it is repopulated in place
                        // rather than swapped for a new object.
                        LoadSetting(setting);
                    }
                }
            }
        }


        /// <summary>
        /// The lookup compares exact runtime types, so asking for a base type does not return a
        /// cached subclass. On a miss, LoadGenericSetting creates, fills and caches the instance.
        /// </summary>
        public T GetSetting<T>() where T : class, IRootSettings
        {
            var settings = (T)m_settings.Values.FirstOrDefault(n => n.GetType() == typeof(T));


            if (settings == null)
            {
                settings = LoadGenericSetting<T>();
            }

            return settings;
        }

        public string OemDefaultSettingsFolder => Path.Combine(m_configuration.DataPath, @"DefaultSettings");

        /// <summary>
        /// The culture-specific override is used when present; otherwise the region override is
        /// tried. For example, base {"A":1,"L":[1,2]} merged with override {"L":[3],"B":null} gives
        /// {"A":1,"L":[3]}: arrays are replaced whole and null override values are dropped. An
        /// override with no base file is merged onto an empty object.
        /// </summary>
        private string ReadDefaultSetting<T>()
        {
            var type = typeof(T);
            var defaultsText = ReadDefaultSettingText<T>(type.Name);
            var regionDefaultsText = ReadDefaultSettingText<T>(Path.Combine(CultureProps.CultureCode, type.Name));
            if (string.IsNullOrEmpty(regionDefaultsText))
            {
                regionDefaultsText = ReadDefaultSettingText<T>(Path.Combine(CultureProps.RegionCode, type.Name));
            }
            if (regionDefaultsText != null)
            {
                var defaults = JObject.Parse(defaultsText ?? "{}");
                var regionDefaults = JObject.Parse(regionDefaultsText);
                defaults.Merge(regionDefaults, new JsonMergeSettings
                {
                    MergeArrayHandling = MergeArrayHandling.Replace,
                    MergeNullValueHandling = MergeNullValueHandling.Ignore,

                });
                return defaults.ToString(Formatting.Indented);
            }
            return defaultsText;
        }
        /// <summary>
        /// Reflection closes the private generic loader over the instance's runtime type, so
        /// attribute checks and the cache key use the real type even when the caller holds it as
        /// ISettings. Both arguments must be supplied because reflection does not fill optional
        /// parameters.
        /// </summary>
        private bool LoadSetting(ISettings settings, string fileName = null)
        {
            var method = GetType().GetMethod("LoadGenericSetting", BindingFlags.Instance | BindingFlags.NonPublic);
            var generic = method?.MakeGenericMethod(settings.GetType());
            return generic?.Invoke(this, new object[] { settings, fileName }) != null;
        }

        /// <summary>
        /// For example, a user-specific GeneralSettings for a user whose DecryptorTransform is null
        /// maps to "GeneralSettings.json", while VoSettings maps to "VoSettings.cjson".
        /// </summary>
        private string GetFileName(object setting)
        {
            var type = setting.GetType();
            var userSpecific = type.IsDefined(typeof(UserSpecificAttribute));
            var ext = ".cjson";
            if (userSpecific && User != null && User.DecryptorTransform == null)
                ext = ".json";

            return type.Name + ext;
        }

        private T LoadGenericSetting<T>(T settings = null, string fileName = null)
            where T : class, IRootSettings
        {


            if (typeof(IRootSettings).IsAssignableFrom(typeof(T)))
            {
                // The lock on the manager serializes loading with Save and Import.
                lock (this)
                {
                    if (settings == null)
                    {
                        settings = m_settings.TryGetValue(typeof(T), out var setting)
                            ? (T)setting
                            : Activator.CreateInstance<T>();
                    }

                    var userSpecific = typeof(T).IsDefined(typeof(UserSpecificAttribute));
                    if (fileName == null)
                    {
                        fileName = GetFileName(settings);
                    }
                    string defaultsText = null;
                    // NeedDefaults records the default file's current date as a side effect, so it
                    // reports true only once per change of that file.
                    if (NeedDefaults<T>(fileName))
                    {
                        defaultsText = ReadDefaultSetting<T>();
                    }
                    var converters = (settings as Settings)?.GetConverters();

                    // For a user-specific type with no user, nothing is read, and the instance is
                    // cached with the values set in its own code.
                    if (!userSpecific || User != null)
                    {
                        var filePath = userSpecific
                            ? Path.Combine(m_configuration.UserSettingsPath, User.Guid.ToString().ToUpper(), fileName)
                            : Path.Combine(m_configuration.CommonSettingsPath, fileName);

                        if (File.Exists(filePath))
                        {
                            try
                            {
                                using (var sr = CryptoFileHelper.CreateStreamReader(filePath,
                                    userSpecific ? User.DecryptorTransform : m_configuration.DecryptorTransform))
                                {
                                    var text = sr.ReadToEnd();
                                    if (!string.IsNullOrEmpty(defaultsText))
                                    {
                                        // The saved values win over the defaults. For example,
                                        // defaults {"X":1,"Y":2} and saved {"Y":5,"Z":null} give
                                        // {"X":1,"Y":5}, so a saved null does not wipe a default.
                                        var defaults = JObject.Parse(defaultsText);
                                        var saved = JObject.Parse(text);
                                        defaults.Merge(saved, new JsonMergeSettings
                                        {
                                            MergeArrayHandling = MergeArrayHandling.Replace,
                                            MergeNullValueHandling = MergeNullValueHandling.Ignore,

                                        });
                                        text = defaults.ToString(Formatting.Indented);
                                    }
                                    LoadJsonFromText(text, settings, converters);
                                }
                                // The merged result is written back so the file holds the new
                                // default keys once their date has been recorded.
                                if (!string.IsNullOrEmpty(defaultsText))
                                {
                                    SaveSetting(settings, fileName);
                                }
                            }
                            catch (Exception e)
                            {
                                ProcessLoadError(e, fileName);
                                try
                                {
                                    // A file that fails to decrypt or parse, including one naming
                                    // a type the binder rejects, is replaced: a fresh instance
                                    // filled from the defaults is saved over it.
                                    settings = Activator.CreateInstance<T>();
                                    var defText = ReadDefaultSetting<T>();
                                    if (!string.IsNullOrEmpty(defText))
                                    {
                                        LoadJsonFromText(defText, settings, converters);
                                    }
                                    SaveSetting(settings);
                                }
                                catch
                                {

                                }
                            }
                        }
                        else
                        {
                            try
                            {
                                // With no saved file, the defaults are loaded even when their date
                                // is unchanged. A file is written only when defaults exist.
                                var defText = defaultsText ?? ReadDefaultSetting<T>();
                                if (!string.IsNullOrEmpty(defText))
                                {
                                    LoadJsonFromText(defText, settings, converters);
                                    SaveSetting(settings);
                                }

                            }
                            catch (Exception e)
                            {
                                ProcessLoadError(e, fileName);
                            }
                        }
                    }

                    // The entry is replaced when the instance differs from the cached one, as
                    // happens after the error path creates a new object.
                    if (m_settings.TryGetValue(typeof(T), out var loadedSettings))
                    {
                        if (loadedSettings != settings)
                        {
                            m_settings[typeof(T)] = settings;
                        }
                    }
                    else
                    {
                        m_settings.Add(typeof(T), settings);
                    }




                }

            }

            return settings;
        }

        /// <summary>
        /// Logs the error and shows a blocking message box; the text differs depending on whether a
        /// file name is known.
        /// </summary>
        private void ProcessLoadError(Exception e, string fileName = null)
        {
            if (fileName != null)
            {
                ErrorLogger.Log(nameof(SettingsManager), "File: " + fileName + "\n" + e);
                SuiteProps.WinMessageBox("Cannot parse file " + fileName + ", settings will be reset", null, MessageBoxButton.OK);
            }
            else
            {
                ErrorLogger.Log(nameof(SettingsManager), e.ToString());
                SuiteProps.WinMessageBox("Cannot parse default settings\n" + e.Message, null, MessageBoxButton.OK);
            }

        }

        /// <summary>
        /// Returns true when the default file's last-write time differs from the recorded one, and
        /// updates the record. The search checks a Default folder under the common settings first,
        /// then the regular defaults folder. A user-specific type with no user, or with an empty
        /// Guid, always gets true; with UseDefaultDates off it always gets false. A missing default
        /// file or any exception gives false.
        /// </summary>
        private bool NeedDefaults<T>(string fileName)
        {
            try
            {
                var defaultName = Path.Combine(m_configuration.CommonSettingsPath, "Default",
                    fileName);
                if (!File.Exists(defaultName))
                {
                    defaultName = Path.Combine(m_configuration.DefaultSettingsPath, fileName);
                }

                if (!File.Exists(defaultName))
                {
                    return false;
                }
                var lastWriteTime = File.GetLastWriteTime(defaultName);
                if (typeof(T).IsDefined(typeof(UserSpecificAttribute)))
                {
                    if (User == null || User.Guid == Guid.Empty)
                    {
                        return true;
                    }
                    if (UseDefaultDates && m_userDefaultSettingsDates != null && (!m_userDefaultSettingsDates.ContainsKey(fileName) || !m_userDefaultSettingsDates[fileName].Equals(lastWriteTime)))
                    {
                        if (m_userDefaultSettingsDates.ContainsKey(fileName))
                        {
                            m_userDefaultSettingsDates[fileName] = lastWriteTime;
                        }
                        else
                        {
                            m_userDefaultSettingsDates.Add(fileName, lastWriteTime);
                        }
                        m_userDefaultSettingsDatesChanged = true;
                        return true;
                    }
                }
                else if (!DefaultSettingsDates.ContainsKey(fileName) || !DefaultSettingsDates[fileName].Equals(lastWriteTime))
                {
                    if (DefaultSettingsDates.ContainsKey(fileName))
                    {
                        DefaultSettingsDates[fileName] = lastWriteTime;
                    }
                    else
                    {
                        DefaultSettingsDates.Add(fileName, lastWriteTime);
                    }
                    m_defaultSettingsDatesChanged = true;
                    return true;
                }
            }
            catch (Exception e)
            {
                ErrorLogger.Log(nameof(SettingsManager), e.ToString());
            }
            return false;
        }

        private void LoadJson(string path, object obj, ICryptoTransform cryptoTransform = null)
        {
            if (cryptoTransform == null)
            {
                cryptoTransform = m_configuration.DecryptorTransform;
            }
            if (cryptoTransform != null)
            {
                // The lock serializes reads that use the same shared transform instance.
                lock (cryptoTransform)
                {
                    using (var reader = CryptoFileHelper.CreateStreamReader(path, cryptoTransform))
                    {
                        LoadJsonFromText(reader.ReadToEnd(), obj);
                    }

                    return;
                }
            }

            using (var reader = CryptoFileHelper.CreateStreamReader(path, null))
            {
                LoadJsonFromText(reader.ReadToEnd(), obj);
            }
        }

        private void LoadJsonFromText(string text, object obj, JsonConverter[] converters = null)
        {
            // Empty text leaves the object untouched, so its values from code stay.
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            // Replace makes nested objects and lists come from the JSON instead of being merged
            // into those that getters create. The binder limits which "$type" names may be
            // created. The manager's converters are copied so per-type converters never build up
            // in the shared list.
            var serializerSettings = new JsonSerializerSettings
            {
                TypeNameHandling = TypeNameHandling.Auto,
                TypeNameAssemblyFormatHandling = TypeNameAssemblyFormatHandling.Simple,
                ObjectCreationHandling = ObjectCreationHandling.Replace,
                SerializationBinder = new SettingsTypesBinder(),
                Converters = new List<JsonConverter>(m_converters)
            };
            if (converters != null)
            {
                foreach (var converter in converters)
                {
                    serializerSettings.Converters.Add(converter);
                }
            }
            JsonConvert.PopulateObject(text, obj, serializerSettings);
        }

        private bool SaveJson(string path, object obj, JsonConverter[] converters = null)
        {
            return SaveJson(path, obj, m_configuration.EncryptorTransform, converters);
        }

        /// <summary>
        /// The serializer writes the same type-name handling that loading expects, then applies the
        /// manager's converters, then the per-type converters.
        /// </summary>
        private bool SaveJson(string path, object obj, ICryptoTransform cryptoTransform, JsonConverter[] converters = null)
        {
            var ser = new JsonSerializer
            {
                Formatting = Formatting.Indented,
                TypeNameHandling = TypeNameHandling.Auto,
                TypeNameAssemblyFormatHandling = TypeNameAssemblyFormatHandling.Simple
            };
            m_converters.ForEach(ser.Converters.Add);
            if (converters != null)
            {
                foreach (var converter in converters)
                {
                    ser.Converters.Add(converter);
                }
            }
            return JsonTools.Save(obj, path, ser, cryptoTransform);
        }


        /// <summary>
        /// Returns false when the type has not been loaded yet; nothing is loaded here.
        /// </summary>
        public bool SaveSetting<T>(string fileName = null) where T : class, IRootSettings
        {

            return m_settings.TryGetValue(typeof(T), out var settings) && SaveSetting((T)settings, fileName);

        }

        /// <summary>
        /// Only an explicit false from this hook blocks a save; null or true allows it.
        /// </summary>
        public Func<IRootSettings, bool> CanSaveSettings { get; set; }

        /// <summary>
        /// Attributes are read from the runtime type because Save calls this with T as
        /// IRootSettings. A user-specific setting is refused when there is no user or the user's
        /// Guid is empty. It is written with the user's encryptor to that user's folder.
        /// </summary>
        public bool SaveSetting<T>(T setting, string fileName = null) where T : class, IRootSettings
        {
            if (IsReadOnly || setting == null || setting.IsSettingReadOnly || CanSaveSettings?.Invoke(setting) == false)
            {
                return false;
            }
            var userSpecific = setting.GetType().IsDefined(typeof(UserSpecificAttribute));
            if (userSpecific)
            {
                if (User == null || User.Guid == Guid.Empty)
                {
                    return false;
                }
            }
            if (fileName == null)
            {
                fileName = GetFileName(setting);
            }
            var converters = (setting as Settings)?.GetConverters();
            var filePath = userSpecific
                ? Path.Combine(m_configuration.UserSettingsPath, User.Guid.ToString().ToUpper(), fileName)
                : Path.Combine(m_configuration.CommonSettingsPath, fileName);

            return SaveJson(filePath, setting, userSpecific ? User.EncryptorTransform : m_configuration.EncryptorTransform, converters);
        }

        public void Save()
        {
            if (IsReadOnly)
            {
                return;
            }
            lock (this)
            {
                foreach (var settings in m_settings)
                {
                    SaveSetting(settings.Value);
                }

                m_settingsAccessLevelManager?.Save();

                if (m_defaultSettingsDatesChanged)
                {

                    // With a null third argument, C# picks the overload that needs no default
                    // parameters, so the common table is written with the configuration's
                    // encryptor.
                    SaveJson(Path.Combine(m_configuration.CommonSettingsPath, DefaultSettingsDatesFile),
                        DefaultSettingsDates, null);
                    m_defaultSettingsDatesChanged = false;
                }
                if (UseDefaultDates && m_userDefaultSettingsDates != null && m_userDefaultSettingsDatesChanged)
                {
                    SaveJson(Path.Combine(m_configuration.UserSettingsPath, User.Guid.ToString().ToUpper(), DefaultSettingsDatesFile),
                        m_userDefaultSettingsDates, User.EncryptorTransform ?? m_configuration.EncryptorTransform);
                    m_userDefaultSettingsDatesChanged = false;
                }
            }
        }

        #endregion

        #region Import Export

        public bool Export(string filePath, ModuleId[] moduleIds = null)
        {
            try
            {
                // Saving first makes the export reflect the values in memory.
                Save();
                var exportImport = new SettingsExportImport(this);


                return exportImport.Export(filePath, moduleIds);
            }
            catch (Exception e)
            {
                SuiteProps.ErrorMessageBox(e.Message);
            }
            return false;
        }

        public bool Import(string filePath)
        {
            try
            {
                lock (this)
                {
                    var exportImport = new SettingsExportImport(this);
                    if (exportImport.Import(filePath))
                    {
                        // Each cached instance is reloaded in place from the imported files.
                        // Setting IsReadOnly afterwards stops Save, SaveSetting and the save step
                        // of Load.
                        foreach (var settings in m_settings.Values)
                        {
                            LoadSetting(settings);
                        }

                        IsReadOnly = true;
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                SuiteProps.ErrorMessageBox(e.Message);
            }
            return false;
        }


        #endregion

        #region Types Binder

        /// <summary>
        /// Lets the "$type" names of a settings file name only the settings' own types, the suite's, and the
        /// framework's values and generic collections of them: a file cannot make any other type.
        /// </summary>
        private class SettingsTypesBinder : DefaultSerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // A rejection throws out of PopulateObject, which sends LoadGenericSetting into
                // its reset path.
                var type = base.BindToType(assemblyName, typeName);
                if (!IsSettingsType(type))
                {
                    throw new JsonSerializationException("Type " + typeName + " is not a settings type");
                }
                return type;
            }

            private static bool IsSettingsType(Type type)
            {
                // The check recurses into generic arguments. For example, List<GeneralSettings>
                // passes because its namespace is System.Collections.Generic and its argument lies
                // in this assembly, while List<Uri> fails because Uri is neither a value type nor
                // in an allowed assembly.
                return (type.IsValueType || type == typeof(string) || type.Namespace == "System.Collections.Generic"
                        || type.Assembly == typeof(SettingsManager).Assembly || type.Assembly == typeof(IRootSettings).Assembly
                        || type.Assembly == typeof(ObservableCollection<>).Assembly)
                       && type.GetGenericArguments().All(IsSettingsType);
            }
        }

        #endregion
    }
}
