// Stand-in for the suite's Common.Interfaces assembly (transducers): only the members Settings.dll uses.
namespace Common.Interfaces.Transducers
{
    public interface ITransducerSettings
    {
    }
}
