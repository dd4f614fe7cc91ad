/*
 * Test doubles for hardware lookup: TestHardwareManager holds hardware keyed by module plus a
 * settable active box, and Register puts it into SuiteProps as the IHardwareManager so code under
 * test finds it. Each TestHardware is its own device and answers interface queries itself, so
 * tests switch feature and output control on or off by setting Denied and HasOutputControl.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Interfaces.Core.Common;
using Common.Interfaces.Core.RemHit;
using Common.Interfaces.Enums;
using Common.Interfaces.Hardware;
using Common.SuiteTools;

namespace Settings.Tests
{
    /// <summary>
    /// The caller's part: hardware the suite would hand in through the service registry.
    /// </summary>
    public sealed class TestHardwareManager : IHardwareManager
    {
        public bool IsCdRomAvailable { get; set; } = true;
        public IHardware Active { get; set; }
        public Dictionary<ModuleId, IHardware> ByModule { get; } = new Dictionary<ModuleId, IHardware>();

        public IHardware GetActiveHardware() => Active;

        /// <summary>
        /// The create flag is ignored, so an unknown module gives null rather than a new entry.
        /// </summary>
        public IHardware GetHardware(ModuleId moduleId, bool create) => ByModule.TryGetValue(moduleId, out var hardware) ? hardware : null;

        /// <summary>
        /// Returns the first hardware whose Id matches, in dictionary enumeration order, or null.
        /// </summary>
        public IHardware GetHardware(string id) => ByModule.Values.FirstOrDefault(h => h.Id == id);

        public TestHardwareManager Register()
        {
            SuiteProps.Register<IHardwareManager>(this);
            return this;
        }
    }

    /// <summary>
    /// One box, its own device; IFeatureControl only when Denied is set, IOutputControl only when HasOutputControl.
    /// </summary>
    public sealed class TestHardware : IHardware, IHardwareDevice, IRemHardwareDevice, IFeatureControl, IOutputControl
    {
        public TestHardware(string id, params OutputType[] outputs)
        {
            Id = id;
            Outputs = outputs;
        }

        public string Id { get; }
        public IHardwareDevice Device => this;
        public IEnumerable<OutputType> Outputs { get; }
        public int RemMicrophoneNumber { get; set; } = 1;
        public AudFeature[] Denied { get; set; }
        public bool HasOutputControl { get; set; }

        public T GetInterface<T>() where T : class
        {
            if (typeof(T) == typeof(IFeatureControl))
            {
                return Denied == null ? null : this as T;
            }
            if (typeof(T) == typeof(IOutputControl))
            {
                return HasOutputControl ? this as T : null;
            }
            // Any other interface is served by a plain cast, so a type TestHardware does not
            // implement gives null.
            return this as T;
        }

        /// <summary>
        /// A feature counts as denied exactly when it appears in Denied.
        /// </summary>
        public bool IsDenied(AudFeature feature) => Denied.Contains(feature);
    }
}
