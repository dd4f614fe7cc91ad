/*
 * Base for every settings object. It holds a per-instance read-only switch and answers
 * access-level queries by passing the type's full name and a property name to an
 * ISettingsAccessLevelManager. That manager is resolved lazily from SeldavexServiceProvider, where
 * SettingsManager registers it in its constructor. Clone and the manager's load and save paths
 * take their extra JSON converters from GetConverters, so a subclass overrides that one method to
 * change how it is serialized.
 */
using System;
using System.Reflection;
using Common.Config.Attributes;
using Common.Interfaces.Enums;
using Common.Interfaces.Setup;
using Common.SuiteTools;
using Seldavex.MvvmTools.Helpers.Implementations;
using Seldavex.MvvmTools.Services;
using Newtonsoft.Json;

namespace Common.Config
{
    [JsonObject]
    public class Settings : PropertyChangeHelper, ISettings
    {

        /// <summary>
        /// This key stands for the whole settings object when GetAccessLevel or SetAccessLevel gets
        /// a null property name.
        /// </summary>
        public const string This = nameof(This);

        private ISettingsAccessLevelManager m_settingsAccessLevelManager;

        /// <summary>
        /// A class-level AccessLevelAttribute marked Forced wins outright. Otherwise the manager
        /// decides, using as its fallback the attribute's level combined through Max with the
        /// caller's default, where a null default counts as 0. With no manager registered, the
        /// answer is None.
        /// </summary>
        public AccessLevel GetAccessLevel(string propName, AccessLevel? defaultAccessLevel = null)
        {
            if (m_settingsAccessLevelManager == null)
            {
                m_settingsAccessLevelManager = SeldavexServiceProvider.ResolveOrDefault<ISettingsAccessLevelManager>();
            }
            var attr = GetType().GetCustomAttribute<AccessLevelAttribute>(true);
            if (attr != null)
            {
                if (attr.Forced)
                {
                    return attr.Level;
                }

                return m_settingsAccessLevelManager?.GetAccessLevel(GetType().FullName, propName ?? This,
                           attr.Level.Max(defaultAccessLevel ?? 0)) ??
                       AccessLevel.None;
            }

            return m_settingsAccessLevelManager?.GetAccessLevel(
                       GetType().FullName, propName ?? This,
                       defaultAccessLevel) ??
                   AccessLevel.None;
        }

        public void SetAccessLevel(string propName, AccessLevel value)
        {
            if (m_settingsAccessLevelManager == null)
            {
                m_settingsAccessLevelManager = SeldavexServiceProvider.ResolveOrDefault<ISettingsAccessLevelManager>();
            }
            m_settingsAccessLevelManager?.SetAccessLevel(GetType().FullName, propName ?? This, value);
        }

        /// <summary>
        /// Returns a new instance only for types implementing ISettings and null for any other
        /// type; the type needs a public parameterless constructor or Activator throws.
        /// </summary>
        protected object CreateSetting(Type type)
        {
            if (typeof(ISettings).IsAssignableFrom(type))
            {
                var setting = Activator.CreateInstance(type);
                return setting;
            }

            return null;
        }


        [DoNotShow]
        [JsonIgnore]
        public bool IsSettingReadOnly { get; set; }

        /// <summary>
        /// The base returns null, which the manager treats as "no converters beyond its own list".
        /// </summary>
        public virtual JsonConverter[] GetConverters()
        {
            return null;
        }

        public virtual object Clone()
        {
            return JsonTools.Clone(this, GetConverters());
        }
    }
}
