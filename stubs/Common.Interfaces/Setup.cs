// Stand-in for the suite's Common.Interfaces assembly (settings setup): only the members Settings.dll uses.
using System;

namespace Common.Interfaces.Setup
{
    [Flags]
    public enum SettingFlags
    {
        None = 0,
        ConnectivitySettings = 1 << 0,
        DoNotExport = 1 << 1,
        HasModule = 1 << 2,
        ModuleSetting = 1 << 3,
        Option = 1 << 4,
        OutsiderSetting = 1 << 5,
        PatientSpecific = 1 << 6,
        PostProcessResults = 1 << 7,
        PrintServices = 1 << 8,
        TopSetting = 1 << 9,
        UserSettings = 1 << 10
    }

    /// <summary>
    /// Any settings object.
    /// </summary>
    public interface ISettings
    {
    }

    /// <summary>
    /// Settings stored in a file of their own.
    /// </summary>
    public interface IRootSettings : ISettings
    {
        bool IsSettingReadOnly { get; }
    }

    public interface ISettingsManager
    {
        T GetSetting<T>() where T : class, IRootSettings;
    }
}
