using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Common.Config.Attributes;
using Common.Interfaces.Enums;
using Common.SuiteTools;

namespace Common.Config.Suite
{

    /// <summary>
    /// Configuration settings for the keyboard whhich control certain behaviours.
    /// </summary>
    public class KeyMapSettings : Settings
    {
        #region Variables

        private KeyMapSetting m_generalKeyMap = new KeyMapSetting();

        private Dictionary<ModuleId, KeyMapSetting> m_moduleKeyMaps = new Dictionary<ModuleId, KeyMapSetting>();

        private Dictionary<TestId, KeyMapSetting> m_testKeyMaps = new Dictionary<TestId, KeyMapSetting>();

        #endregion

        #region Construction



        /// <summary>
        /// With load false the instance keeps its empty defaults: an empty general map and no
        /// module or test entries.
        /// </summary>
        public KeyMapSettings(bool load = true)
        {
            if (load)
                Load();
        }

        #endregion

        #region Properties

        /// <summary>
        /// `Gets/sets the key map to apply to the whole app.
        /// </summary>
        public KeyMapSetting GeneralKeyMap
        {
            get { return m_generalKeyMap; }
            set { SetProperty(value, ref m_generalKeyMap); }
        }

        /// <summary>
        /// Gets/sets the key maps to apply to the modules.
        /// </summary>
        public Dictionary<ModuleId, KeyMapSetting> ModuleKeyMaps
        {
            get { return m_moduleKeyMaps; }
            set { SetProperty(value, ref m_moduleKeyMaps); }
        }

        /// <summary>
        /// Gets/sets the key maps to apply to the tests.
        /// </summary>
        public Dictionary<TestId, KeyMapSetting> TestKeyMaps
        {
            get { return m_testKeyMaps; }
            set { SetProperty(value, ref m_testKeyMaps); }
        }

        /// <summary>
        /// Returns an indication if the instance is empty or not.
        /// </summary>
        public bool IsEmpty => m_generalKeyMap.IsEmpty && m_moduleKeyMaps.Count == 0 && m_testKeyMaps.Count == 0;

        #endregion

        #region Public

        public void Load()
        {
            // The encrypted common file is tried first, then the plain common file, then the plain
            // file in the protected path. Each later file is read only if the one before it fails.
            // The result of the last attempt is not checked.
            if (!_Load(Path.Combine(SuiteProps.Configuration.CommonSettingsPath, "KeyMap.cjson"), true))
                if (!_Load(Path.Combine(SuiteProps.Configuration.CommonSettingsPath, "KeyMap.json"), false))
                    _Load(Path.Combine(SuiteProps.Configuration.ProtectedSettingsPath, "KeyMap.json"));
        }

        public void Save()
        {
            // Save always writes the encrypted file. Once it exists, it wins over both plain files
            // on the next Load.
            JsonTools.Save(this, Path.Combine(SuiteProps.Configuration.CommonSettingsPath, "KeyMap.cjson"), JsonTools.Flags.Encrypted);
        }

        #endregion

        #region Privates

        private bool _Load(string path, bool encrypted = false)
        {
            if (JsonTools.Load(this, path, encrypted ? JsonTools.Flags.Encrypted : JsonTools.Flags.None))
                return true;
            
            // A warning is shown only when JsonTools recorded an exception with a message. Any
            // other failure just returns false and the next fallback is tried.
            if (!string.IsNullOrEmpty(JsonTools.LastException?.Message))
                SuiteProps.WarningMessageBox(JsonTools.LastException.Message + "\n\n" + path);
            return false;
        }

        #endregion
    }
}
