using System;
using System.IO;
using System.Security.Cryptography;
using Common.Config;
using Common.Interfaces.Access;
using Common.Interfaces.Configuration;
using Common.SuiteTools;
using Xunit;

// The library keeps process-wide state (SuiteProps.Configuration, the service registry): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Settings.Tests
{
    /// <summary>
    /// The caller's part: a configuration over sub-folders of a new temporary folder.
    /// </summary>
    public sealed class TestFolders : IConfiguration, IDisposable
    {
        public TestFolders(bool encrypted = false, string culture = "en-US")
        {
            // A new GUID folder per instance keeps runs from seeing each other's files.
            Root = Path.Combine(Path.GetTempPath(), "SettingsTests", Guid.NewGuid().ToString("N"));
            foreach (var dir in new[] { OemDefaultSettingsPath, DefaultSettingsPath, CommonSettingsPath, UserSettingsPath, DataPath, ProtectedSettingsPath })
            {
                Directory.CreateDirectory(dir);
            }
            Culture = culture;
            if (encrypted)
            {
                (EncryptorTransform, DecryptorTransform) = NewKey();
            }
            // Process-wide: the newest TestFolders wins.
            SuiteProps.Configuration = this;
        }

        public string Root { get; }
        public string OemDefaultSettingsPath => Path.Combine(Root, "Oem");
        public string DefaultSettingsPath => Path.Combine(Root, "Defaults");
        public string CommonSettingsPath => Path.Combine(Root, "Common");
        public string UserSettingsPath => Path.Combine(Root, "Users");
        public string DataPath => Path.Combine(Root, "Data");
        public string ProtectedSettingsPath => Path.Combine(Root, "Protected");
        public string Culture { get; set; }
        public string ProgramKey => "SettingsTests";
        public ICryptoTransform DecryptorTransform { get; }
        public ICryptoTransform EncryptorTransform { get; }

        public SettingsManager NewManager()
        {
            // Set again because a later TestFolders may have replaced the process-wide
            // configuration.
            SuiteProps.Configuration = this;
            return new SettingsManager(this);
        }

        public static (ICryptoTransform, ICryptoTransform) NewKey()
        {
            var aes = Aes.Create();
            // Both transforms come from one Aes object, so they share its key and IV and the
            // decryptor reads what the encryptor wrote. Each call gives a new random key.
            return (new ReusableTransform(aes.CreateEncryptor), new ReusableTransform(aes.CreateDecryptor));
        }

        public void Dispose()
        {
            try
            {
                // Recursive delete. An IOException leaves the folder behind rather than failing
                // the test.
                Directory.Delete(Root, true);
            }
            catch (IOException)
            {
            }
        }
    }

    public sealed class TestUser : IUser
    {
        public TestUser(bool encrypted)
        {
            if (encrypted)
            {
                (EncryptorTransform, DecryptorTransform) = TestFolders.NewKey();
            }
        }

        public Guid Guid { get; } = Guid.NewGuid();
        public ICryptoTransform DecryptorTransform { get; }
        public ICryptoTransform EncryptorTransform { get; }
    }

    /// <summary>
    /// The suite hands in one transform per key and uses it for every file, as .NET's AES transforms allow
    /// (CanReuseTransform). Mono's cannot be reused, so this one starts a new AES transform after each message.
    /// </summary>
    public sealed class ReusableTransform : ICryptoTransform
    {
        private readonly Func<ICryptoTransform> m_create;
        private ICryptoTransform m_current;

        public ReusableTransform(Func<ICryptoTransform> create)
        {
            m_create = create;
            // One transform is made at once so the block-size properties answer before the first
            // message.
            m_current = create();
        }

        public int InputBlockSize => m_current.InputBlockSize;
        public int OutputBlockSize => m_current.OutputBlockSize;
        public bool CanTransformMultipleBlocks => m_current.CanTransformMultipleBlocks;
        /// <summary>
        /// Always reports true so the suite keeps handing this same instance to every file.
        /// </summary>
        public bool CanReuseTransform => true;

        public int TransformBlock(byte[] inputBuffer, int inputOffset, int inputCount, byte[] outputBuffer, int outputOffset) =>
            m_current.TransformBlock(inputBuffer, inputOffset, inputCount, outputBuffer, outputOffset);

        /// <summary>
        /// The finally step runs even when the transform throws, so a failed message never leaves a
        /// half-used transform for the next file. The old one is disposed before its replacement is
        /// made.
        /// </summary>
        public byte[] TransformFinalBlock(byte[] inputBuffer, int inputOffset, int inputCount)
        {
            try
            {
                return m_current.TransformFinalBlock(inputBuffer, inputOffset, inputCount);
            }
            finally
            {
                m_current.Dispose();
                m_current = m_create();
            }
        }

        public void Dispose() => m_current.Dispose();
    }
}
