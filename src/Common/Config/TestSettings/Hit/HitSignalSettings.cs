/*
 * Keeps the Hit test signals to offer and the one used by default, both limited by attribute to
 * the same twelve signal types. After deserialization it reseeds the list with four signals if the
 * list comes back empty.
 */
using System.Runtime.Serialization;
using Common.Config.Attributes;
using Common.Config.TestSettings.Common;
using Common.Interfaces.Enums;
using Seldavex.MvvmTools.Collections;

namespace Common.Config.TestSettings.Hit
{
  public class HitSignalSettings : Settings, ISignalSettings
  {
    [Group("Signal_Group")]
    [AvailableValuesList(SignalType.PinkNoise, SignalType.PinkNoiseLowFrequency, SignalType.PinkNoiseExtended, SignalType.PinkNoiseSwept,
                                                SignalType.WhiteNoise, SignalType.WhiteNoiseFastAutoMode, SignalType.WhiteNoiseAutoModeFilterMic, SignalType.WhiteNoiseBelow500Hz, SignalType.WhiteNoiseAbove1000Hz, SignalType.WhiteNoiseAbove2500Hz, SignalType.WhiteNoiseAbove4000Hz, SignalType.WhiteNoiseAbove6000Hz)]
    [View(ViewType.ListCheckbox)]
    [Label("Signals_Desc")]
    public AsyncObservableCollection<SignalType> Signals
    {
      get { return m_signals; }
      set { SetProperty(value, ref m_signals); }
    }

    /// <summary>
    /// DefaultSignal is not checked against Signals, so it can name a signal that is not in the
    /// selected list.
    /// </summary>
    [Group("Signal_Group")]
    [Label("DefaultSignal_Desc")]
    [AvailableValuesList(SignalType.PinkNoise, SignalType.PinkNoiseLowFrequency, SignalType.PinkNoiseExtended, SignalType.PinkNoiseSwept,
                                                SignalType.WhiteNoise, SignalType.WhiteNoiseFastAutoMode, SignalType.WhiteNoiseAutoModeFilterMic, SignalType.WhiteNoiseBelow500Hz, SignalType.WhiteNoiseAbove1000Hz, SignalType.WhiteNoiseAbove2500Hz, SignalType.WhiteNoiseAbove4000Hz, SignalType.WhiteNoiseAbove6000Hz)]
    [View(ViewType.ComboBox)]
    public SignalType DefaultSignal
    {
      get { return m_defaultSignal; }
      set { SetProperty(value, ref m_defaultSignal); }
    }

    private AsyncObservableCollection<SignalType> m_signals = new AsyncObservableCollection<SignalType>();
    private SignalType m_defaultSignal = SignalType.PinkNoise;

    /// <summary>
    /// Runs after a serializer that honors OnDeserializedAttribute has filled the object. An empty
    /// list becomes PinkNoise, PinkNoiseExtended, WhiteNoiseAbove6000Hz and WhiteNoiseAbove4000Hz,
    /// in that order, so clearing every signal does not survive a reload. An instance that is never
    /// deserialized keeps its empty list.
    /// </summary>
    [OnDeserialized]
    internal void OnDeserialized(StreamingContext context)
    {
      if (m_signals.Count == 0)
      {
        m_signals.Add(SignalType.PinkNoise);
        m_signals.Add(SignalType.PinkNoiseExtended);
        m_signals.Add(SignalType.WhiteNoiseAbove6000Hz);
        m_signals.Add(SignalType.WhiteNoiseAbove4000Hz);
      }
    }
  }
}
