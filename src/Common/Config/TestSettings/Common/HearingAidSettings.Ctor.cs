/*
 * Creates the three integer frequency collections and subscribes OnCollectionChanged to each one's
 * CollectionChanged event. Only then does it call OnDeserialized with a default argument, so the
 * collections exist and are hooked before that call.
 */
using Seldavex.MvvmTools.Collections;

namespace Common.Config.TestSettings.Common
{
  public partial class HearingAidSettings
  {
    public HearingAidSettings()
    {
      m_crossoverFrequencies = new ObservableCollection<int>();
      m_hfaFrequencies = new ObservableCollection<int>();
      m_agcTestFrequencies = new ObservableCollection<int>();
      m_crossoverFrequencies.CollectionChanged += OnCollectionChanged;
      m_hfaFrequencies.CollectionChanged += OnCollectionChanged;
      m_agcTestFrequencies.CollectionChanged += OnCollectionChanged;
      OnDeserialized(default);
    }
  }
}
