using Common.Interfaces.Enums;

namespace Common.Config
{
    /// <summary>
    /// Keeps the access levels of the settings' properties, by class and property name.
    /// </summary>
    public interface ISettingsAccessLevelManager
    {
        /// <summary>
        /// defaultAccessLevel applies only when no level is stored for the class and property pair.
        /// </summary>
        AccessLevel GetAccessLevel(string className, string propName, AccessLevel? defaultAccessLevel = null);
        void SetAccessLevel(string className, string propName, AccessLevel accessLevel);
    }
}
