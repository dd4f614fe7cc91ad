/*
 * Base for top-level settings objects. The constructor reads the SettingFlags attribute of the
 * instance's runtime type, including one declared on a base class, and copies its flags and module
 * id into the two get-only properties.
 */
using System.Reflection;
using Common.Config.Attributes;
using Common.Interfaces.Enums;
using Common.Interfaces.Setup;
using Seldavex.MvvmTools.Services;
using Newtonsoft.Json;

namespace Common.Config
{
    [JsonObject]
    public class RootSettings : Settings, IRootSettings
    {

        public RootSettings()
        {
            var attr = GetType().GetCustomAttribute<SettingFlagsAttribute>(true);
            if (attr != null)
            {
                SettingFlags = attr.Flags;
                SettingModuleId = attr.ModuleId;
            }
        }

        [DoNotShow]
        [JsonProperty]
        public virtual SettingFlags SettingFlags { get; }

        [DoNotShow]
        [JsonProperty]
        public virtual ModuleId SettingModuleId { get; }

        /// <summary>
        /// Json.NET calls a method named ShouldSerialize plus a property name before writing that
        /// property, so the module id is written only when the flags include ModuleSetting.
        /// </summary>
        public bool ShouldSerializeSettingModuleId()
        {
            return SettingFlags.HasFlag(SettingFlags.ModuleSetting);
        }

    }
}
