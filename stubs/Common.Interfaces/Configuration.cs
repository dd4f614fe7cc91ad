// Stand-in for the suite's Common.Interfaces assembly (configuration): only the members Settings.dll uses.
using System.Security.Cryptography;

namespace Common.Interfaces.Configuration
{
    /// <summary>
    /// The suite installation: settings folders, culture and the suite key.
    /// </summary>
    public interface IConfiguration
    {
        string OemDefaultSettingsPath { get; }

        string DefaultSettingsPath { get; }

        string CommonSettingsPath { get; }

        string UserSettingsPath { get; }

        string DataPath { get; }

        string ProtectedSettingsPath { get; }

        /// <summary>
        /// Culture name, e.g. "en-US".
        /// </summary>
        string Culture { get; }

        /// <summary>
        /// Registry key name of the program.
        /// </summary>
        string ProgramKey { get; }

        ICryptoTransform DecryptorTransform { get; }

        ICryptoTransform EncryptorTransform { get; }
    }
}
