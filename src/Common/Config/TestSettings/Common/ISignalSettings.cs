namespace Common.Config.TestSettings.Common
{
    /// <summary>
    /// Marks the settings that hold the signals of a test (Signals, DefaultSignal).
    /// </summary>
    public interface ISignalSettings
    {
    }
}
