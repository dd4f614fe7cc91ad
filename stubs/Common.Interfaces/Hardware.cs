// Stand-in for the suite's Common.Interfaces assembly (hardware): only the members Settings.dll uses.
using System.Collections.Generic;
using Common.Interfaces.Enums;

namespace Common.Interfaces.Hardware
{
    public interface IHardwareDevice
    {
        IEnumerable<OutputType> Outputs { get; }

        /// <summary>
        /// The device's implementation of <typeparamref name="T"/>, or null when the device lacks it.
        /// </summary>
        T GetInterface<T>() where T : class;
    }

    public interface IHardware
    {
        IHardwareDevice Device { get; }

        string Id { get; }
    }

    public interface IHardwareManager
    {
        bool IsCdRomAvailable { get; }

        IHardware GetActiveHardware();

        IHardware GetHardware(ModuleId moduleId, bool create);

        /// <summary>
        /// The hardware with this id, or null when unknown.
        /// </summary>
        IHardware GetHardware(string id);
    }

    public interface IRemHardwareDevice
    {
        int RemMicrophoneNumber { get; }
    }
}
