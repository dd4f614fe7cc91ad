// Stand-in for the suite's Common.Interfaces assembly (user access): only the members Settings.dll uses.
using System;
using System.Security.Cryptography;

namespace Common.Interfaces.Access
{
    /// <summary>
    /// The logged-in user, with the key of the user's own settings files.
    /// </summary>
    public interface IUser
    {
        Guid Guid { get; }

        ICryptoTransform DecryptorTransform { get; }

        ICryptoTransform EncryptorTransform { get; }
    }
}
