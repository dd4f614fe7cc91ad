// Stand-in for the suite's Common.Interfaces assembly (module cores): only the members Settings.dll uses.
using Common.Interfaces.Enums;
using Common.Interfaces.Hardware;

namespace Common.Interfaces.Core.Aud
{
    public interface IAudCore
    {
        IHardware Hardware { get; }
    }

    public interface IAudiometer
    {
        IHardware Hardware { get; }

        int MicrophoneNumber { get; }
    }
}

namespace Common.Interfaces.Core.Common
{
    public interface IFeatureControl
    {
        bool IsDenied(AudFeature feature);
    }
}

namespace Common.Interfaces.Core.Hit
{
    public enum HitStandard
    {
        None = 0,
        Ansi,
        Iec
    }
}

namespace Common.Interfaces.Core.RemHit
{
    /// <summary>
    /// Output control of a device (only its presence matters here).
    /// </summary>
    public interface IOutputControl
    {
    }
}
