/*
 * Gives HitSettings one default test, Hitg, in a new array on every call.
 */
using Common.Interfaces.Enums;

namespace Common.Config.TestSettings.Hit
{
    public partial class HitSettings
    {
        internal TestId[] GetDefaultTests()
        {
            return new[] { TestId.Hitg };
        }
    }
}
