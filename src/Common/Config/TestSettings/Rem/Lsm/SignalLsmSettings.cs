/*
 * Holds the live speech map signal choices: which signals are checked and which one is the
 * default. Both properties list the same fourteen allowed SignalType values. Both also point their
 * ExcludedValues attribute at ExcludedSignals by name, which drops the CD track when the hardware
 * reports no CD-ROM. A new instance checks three signals and defaults to MaleSpeechAtRatio, which
 * is one of them.
 */
using System.Collections.Generic;

using Common.Config.Attributes;
using Common.Config.TestSettings.Common;

using Common.Interfaces.Enums;
using Common.Interfaces.Hardware;
using Common.SuiteTools;

using Seldavex.MvvmTools.Collections;

using Newtonsoft.Json;

namespace Common.Config.TestSettings.Rem.Lsm
{
  public class SignalLsmSettings : Settings, ISignalSettings
  {

    #region c'tor
    public SignalLsmSettings()
    {
      // This initial set is replaced only when the Signals setter is called. Adding or removing
      // items inside the existing collection does not go through the setter or SetProperty.
      m_signals = new AsyncObservableCollection<SignalType>
      {
        SignalType.MaleSpeech,
        SignalType.FrenchMale,
        SignalType.MaleSpeechAtRatio,
      };
      m_defaultSignal = SignalType.MaleSpeechAtRatio;
    }
    #endregion c'tor

    [Group("Signal_Group")]
    [AvailableValuesList(
        SignalType.MaleSpeech,              // Male
        SignalType.DemoMaleSpeech,          // Demo Track
        SignalType.MaleSpeechAtRatio,       // Male Shaped Noise
        SignalType.FemaleSpeech,            // Female
        SignalType.FemaleSpeechAtRatio,
        SignalType.AmHoverTalker,           // Hovering
        SignalType.AdHocSpeech,             // Ad Hoc
        SignalType.AdHocSpeechAtRatio,
        SignalType.Words,                   // Words
        SignalType.ThirdTalker,             // 3rd Talker
        SignalType.Restaurant,              // Restaurant
        SignalType.RestaurantAtRatio,
        SignalType.SuperMarket,             // SuperMarket
        SignalType.CdromTrack               // CD
        )]
    [ExcludedValues(nameof(ExcludedSignals))]
    [View(ViewType.ListCheckbox)]
    [Label("Signals_Desc")]
    public AsyncObservableCollection<SignalType> Signals
    {
      get => m_signals;
      set => SetProperty(value, ref m_signals);
    }
    private AsyncObservableCollection<SignalType> m_signals;

    [DoNotShow]
    [JsonIgnore]
    public IList<SignalType> ExcludedSignals
    {
      get
      {
        // The nullable result is compared with false. If no IHardwareManager resolves, the result
        // is null, null is not equal to false, and nothing is excluded. Only a resolved manager
        // that reports no CD-ROM yields the one-item list [CdromTrack]. The list is rebuilt on
        // every read, and JsonIgnore keeps it out of the JSON.
        if (SuiteProps.Resolve<IHardwareManager>()?.IsCdRomAvailable == false)
        {
          return new List<SignalType> { SignalType.CdromTrack };
        }
        return null;
      }
    }

    /// <summary>
    /// DefaultSignal is a single choice shown as a combo box. It uses the same allowed values and
    /// the same ExcludedSignals source as Signals, so the CD track is hidden in the same cases.
    /// </summary>
    [Group("Signal_Group")]
    [Label("DefaultSignal_Desc")]
    [AvailableValuesList(
        SignalType.MaleSpeech,              // Male
        SignalType.DemoMaleSpeech,          // Demo Track
        SignalType.MaleSpeechAtRatio,       // Male Shaped Noise
        SignalType.FemaleSpeech,            // Female
        SignalType.FemaleSpeechAtRatio,
        SignalType.AmHoverTalker,           // Hovering
        SignalType.AdHocSpeech,             // Ad Hoc
        SignalType.AdHocSpeechAtRatio,
        SignalType.Words,                   // Words
        SignalType.ThirdTalker,             // 3rd Talker
        SignalType.Restaurant,              // Restaurant
        SignalType.RestaurantAtRatio,
        SignalType.SuperMarket,             // SuperMarket
        SignalType.CdromTrack               // CD
        )]
    [ExcludedValues(nameof(ExcludedSignals))]
    [View(ViewType.ComboBox)]
    public SignalType DefaultSignal
    {
      get => m_defaultSignal;
      set => SetProperty(value, ref m_defaultSignal);
    }
    private SignalType m_defaultSignal;
  }
}
