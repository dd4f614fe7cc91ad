// Stand-in for the suite's Common.Interfaces assembly (symbols): only the members Settings.dll uses.
namespace Common.Interfaces.Symbol
{
    public interface ISymbolManagerSettings
    {
    }

    public enum BcSymbolLineTypes
    {
        Default = 0,
        Dashed
    }
}
