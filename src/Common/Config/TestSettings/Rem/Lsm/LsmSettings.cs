/*
 * Groups the four settings objects used by the live speech map tests: signals, display options,
 * shown tests and percentiles. Each object is created on first read when its field is null, and
 * each setter assigns the field directly, without SetProperty. After deserialization, an empty
 * list of tests to show is refilled from GetDefaultTests.
 */
using System.Runtime.Serialization;
using Common.Config.Attributes;
using Common.Config.TestSettings.Common;
using Common.Interfaces.Enums;
using Common.SuiteTools;
using Seldavex.MvvmTools.Collections;
using Seldavex.MvvmTools.Collections.Interfaces;
using Newtonsoft.Json;

namespace Common.Config.TestSettings.Rem.Lsm
{
  public partial class LsmSettings : Settings
  {
    private ShownTestSettings m_shownTestSettings;
    private SignalLsmSettings m_signalLsmSettings;
    private LiveSpeechMapSettings m_liveSpeechMapSettings;
    private PercentileSettings m_percentileSettings;

    public SignalLsmSettings SignalLsmSettings
    {
      get => m_signalLsmSettings ?? (m_signalLsmSettings = new SignalLsmSettings());
      set => m_signalLsmSettings = value;
    }

    public LiveSpeechMapSettings LiveSpeechMapSettings
    {
      get => m_liveSpeechMapSettings ?? (m_liveSpeechMapSettings = new LiveSpeechMapSettings());
      set => m_liveSpeechMapSettings = value;
    }

    public ShownTestSettings ShownTestSettings
    {
      get => m_shownTestSettings ?? (m_shownTestSettings = new ShownTestSettings(GetDefaultTests()));
      set => m_shownTestSettings = value;
    }

    public PercentileSettings PercentileSettings
    {
      get => m_percentileSettings ?? (m_percentileSettings = new PercentileSettings());
      set => m_percentileSettings = value;
    }

    [OnDeserialized]
    internal void OnDeserialized(StreamingContext context)
    {
      // Reading through the property matters here. If the field is null, the getter builds the
      // object from GetDefaultTests before Count is checked.
      if (ShownTestSettings.TestsToShow.Count == 0)
      {
        ShownTestSettings.TestsToShow.AddRange(GetDefaultTests());
      }
    }
  }
}
