/*
 * Gives LsmSettings one default test, Lsm, in a new array on every call.
 */
using Common.Interfaces.Enums;

namespace Common.Config.TestSettings.Rem.Lsm
{
  public partial class LsmSettings
  {
    internal TestId[] GetDefaultTests()
    {
      return new[] { TestId.Lsm };
    }
  }
}
