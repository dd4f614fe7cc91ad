/*
 * Builds lists of output choices from the active hardware's device outputs, filtered by output
 * kind, with fixed fallback lists when no hardware is available. Every getter resolves Hardware
 * first: an assigned instance wins, otherwise the active hardware is fetched from SuiteProps on
 * each access. Each call returns a newly built list, so callers may change it. The WithUndefined
 * variants rely on this when they insert at the front.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Config;
using Common.Interfaces.Core.Common;
using Common.Interfaces.Enums;
using Common.Interfaces.Hardware;
using Common.SuiteTools;

namespace Common.Config.TestSettings.Common
{
  public static class AvailableOutputsHelper
  {
    /// <summary>
    /// Resolved on every read rather than cached, so a change of active hardware shows on the next
    /// access. It yields null when no IHardwareManager is registered or the manager reports no
    /// active hardware.
    /// </summary>
    private static IHardware GetDefaultHardware()
    {
      return SuiteProps.Resolve<IHardwareManager>()?.GetActiveHardware();
    }

    /// <summary>
    /// Override set through Hardware; assigning null returns to the active-hardware lookup.
    /// </summary>
    private static IHardware m_hardware;
    public static IHardware Hardware
    {
      get
      {
        return m_hardware ?? GetDefaultHardware();
      }
      set
      {
        m_hardware = value;
      }
    }

    public static IList<object> AvailableOutputs
    {
      get
      {
        IHardware hardware = Hardware;
        if (hardware != null)
        {
          IList<object> availableOutputs = hardware.Device.Outputs.Cast<object>().ToList();
          // When the device reports the RTA feature as denied, Playback is dropped. A device
          // without IFeatureControl keeps it, because the null result does not equal true.
          if (Hardware.Device.GetInterface<IFeatureControl>()?.IsDenied(AudFeature.RTA) == true)
          {
            availableOutputs.Remove(OutputType.Playback);
          }
          return availableOutputs;
        }
        return new List<object> { OutputType.EarSpeaker, OutputType.Playback, OutputType.Free_Field_Left };
      }
    }

    public static IList<object> TransducerOutputs
    {
      get
      {
        IHardware hardware = Hardware;
        if (hardware != null)
        {
          // Like AvailableOutputs, but keeps only outputs for which IsTransducer() is true, with
          // the same RTA rule removing Playback.
          IList<object> availableOutputs = hardware.Device.Outputs.Where(o => o.IsTransducer()).Cast<object>().ToList();
          if (Hardware.Device.GetInterface<IFeatureControl>()?.IsDenied(AudFeature.RTA) == true)
          {
            availableOutputs.Remove(OutputType.Playback);
          }
          return availableOutputs;
        }
        return new List<object> { OutputType.EarSpeaker, OutputType.Playback, OutputType.Free_Field_Left };
      }
    }

    public static IList<object> AirOutputs
    {
      get
      {
        IHardware hardware = Hardware;
        if (hardware != null)
        {
          return hardware.Device.Outputs.Where(o => o.IsAir()).Cast<object>().ToList();
        }
        return new List<object> { OutputType.EarSpeaker, OutputType.Free_Field_Left };
      }
    }

    public static IList<object> FfOutputs
    {
      get
      {
        IHardware hardware = Hardware;
        if (hardware != null)
        {
          return hardware.Device.Outputs.Where(o => o.IsFF()).Cast<object>().ToList();
        }
        return new List<object> { OutputType.Free_Field_Left };
      }
    }

    public static IList<object> PlaybackOutputs
    {
      get
      {
        IHardware hardware = Hardware;
        if (hardware != null)
        {
          return hardware.Device.Outputs.Where(o => o.IsPlayback()).Cast<object>().ToList();
        }
        return new List<object> { OutputType.EarSpeaker, OutputType.Free_Field_Left };
      }
    }

    /// <summary>
    /// Prepends Undefined at index 0, so a device with outputs A and B gives Undefined, A, B. The
    /// insertion changes only this fresh list, not any later AvailableOutputs result.
    /// </summary>
    public static IList<object> OutputsWithUndefined
    {
      get
      {
        IList<object> retVal = AvailableOutputs;
        retVal.Insert(0, OutputType.Undefined);
        return retVal;
      }
    }

    public static IList<object> TransducerOutputsWithUndefined
    {
      get
      {
        IList<object> retVal = TransducerOutputs;
        retVal.Insert(0, OutputType.Undefined);
        return retVal;
      }
    }

    public static IList<object> RecdOutputs
    {
      get
      {
        IHardware hardware = Hardware;
        if (hardware != null)
        {
          // Keeps outputs where IsAC() is true, plus Free_Field_Left whenever the device lists it.
          return hardware.Device.Outputs.Where(o => o.IsAC() || (o == OutputType.Free_Field_Left)).Cast<object>().ToList();
        }
        return new List<object> { OutputType.EarSpeaker, OutputType.Free_Field_Left };
      }
    }
  }
}
