/*
 * Declares an empty public class with no members or behavior.
 */
using Common.Interfaces.Setup;

namespace Common.Config
{
    public class GroupReset
    {
    }
}
