/*
 * Holds percentile view options: whether to draw the lowest level, audiograms and targets, plus
 * the list of percentiles. The three flags are change-notifying properties, with audiograms and
 * targets on and the lowest level off by default.
 */
using Common.Config.Attributes;
using Common.Config.TestSettings.Common;
using Common.Interfaces.Enums;

using Seldavex.MvvmTools.Collections;
using Seldavex.MvvmTools.Collections.Interfaces;

namespace Common.Config.TestSettings.Rem.Lsm
{
  public class PercentileSettings : Settings
  {

    [Group("View_Group")]
    [Label("ShowLowestLevel_Desc")]
    public bool ShowLowestLevel
    {
      get => m_showLowestLevel;
      set => SetProperty(value, ref m_showLowestLevel);
    }
    private bool m_showLowestLevel;

    [Group("View_Group")]
    [Label("ShowAudiograms_Desc")]
    public bool ShowAudiograms
    {
      get => m_showAudiograms;
      set => SetProperty(value, ref m_showAudiograms);
    }
    private bool m_showAudiograms = true;

    [Group("View_Group")]
    [Label("ShowTarget_Desc")]
    public bool ShowTargets
    {
      get => m_showTargets;
      set => SetProperty(value, ref m_showTargets);
    }
    private bool m_showTargets = true;

    [Group("Advanced_Group")]
    [Label("Percentiles_Desc")]
    [View(ViewType.IntList)]
    public IObservableCollection<int> Percentiles
    {
      // There is no setter and the field is readonly. The collection starts empty and can be
      // changed in place, but it cannot be replaced through this class.
      get => m_percentiles;
    }
    private readonly IObservableCollection<int> m_percentiles = new ObservableCollection<int>();
  }
}
