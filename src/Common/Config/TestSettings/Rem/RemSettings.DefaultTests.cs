/*
 * Returns six REM test ids as defaults, Reur first, in a new array on every call.
 */
using Common.Interfaces.Enums;

namespace Common.Config.TestSettings.Rem
{
    public partial class RemSettings
    {
        internal TestId[] GetDefaultTests()
        {
            return new[] { TestId.Reur, TestId.Rear, TestId.Reig, TestId.Reor, TestId.Recd, TestId.Mpo };
        }
    }
}
