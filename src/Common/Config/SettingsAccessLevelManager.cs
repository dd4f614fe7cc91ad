/*
 * Keeps access levels per class name and property name in a two-level dictionary. The dictionary
 * is filled from a JSON file when the object is constructed, and Save writes it back to the same
 * path. A lookup with no stored entry falls back first to the caller's default and then to
 * BaseLevel.
 */
using Common.Interfaces.Enums;
using Common.SuiteTools;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Common.Config
{
    class SettingsAccessLevelManager : ISettingsAccessLevelManager
    {
        private readonly string m_path;
        private readonly Dictionary<string, Dictionary<string, AccessLevel>> m_accessLevels = new Dictionary<string, Dictionary<string, AccessLevel>>();

        public SettingsAccessLevelManager(string path)
        {
            m_path = path;
            // m_path is assigned before loading so that a later Save writes back to the same file
            // that was read.
            JsonTools.Load(this, m_path);
        }

        public Dictionary<string, Dictionary<string, AccessLevel>> AccessLevels => m_accessLevels;
        public AccessLevel BaseLevel { get; set; }

        public AccessLevel GetAccessLevel(string className, string propName, AccessLevel? defaultAccessLevel = null)
        {
            if (m_accessLevels.TryGetValue(className, out var list) && list.TryGetValue(propName, out var result))
                return result;

            // Example: with no entry for property "X" of class "A" and defaultAccessLevel null,
            // BaseLevel is returned.
            return defaultAccessLevel ?? BaseLevel;
        }
        public void SetAccessLevel(string className, string propName, AccessLevel accessLevel)
        {
            // The inner dictionary for a class is created on its first assignment; an existing
            // property entry is overwritten.
            if (!m_accessLevels.TryGetValue(className, out var list))
            {
                list = new Dictionary<string, AccessLevel>();
                m_accessLevels.Add(className, list);
            }
            list[propName] = accessLevel;
        }

        public void Save() => JsonTools.Save(this, m_path);
    }
}
