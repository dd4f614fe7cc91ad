/*
 * Holds view and target options for the live speech map. The constructor turns on most overlays,
 * sets target levels 50, 65 and 80, and picks Sawtooth as the default curve; ShowMpo and
 * ShowTargetForCurrentLevel are never assigned there and start false. Every option is a
 * change-notifying property, and the class implements five overlay interfaces alongside
 * INotifyPropertyChanged. TargetLevels is rebuilt with the same three levels whenever its field is
 * null, and a deserialization hook strips zero entries from it.
 */
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using Common.Config.Attributes;
using Common.Config.TestSettings.Rem.Lsm;
using Common.Interfaces.Enums;
using Seldavex.MvvmTools.Collections;
using Seldavex.MvvmTools.Collections.Interfaces;

namespace Common.Config.TestSettings.Rem.Lsm
{
  public class LiveSpeechMapSettings : Settings, IRemTargetOverlaySettings, INotifyPropertyChanged,
      IRemThresholdOverlaySettings,
      IRemHLOverlaySettings,
      IRemSpeechOGramOverlaySettings,
      IRemMpoOverlaySettings
  {
    public LiveSpeechMapSettings()
    {
      m_showTargets = true;
      m_showHearingThreshold = true;
      m_showUcl = true;
      m_targetLevels = new ObservableCollection<int>
      {
        50,
        65,
        80,
      };
      m_defaultCurveType = LsmCurveType.Sawtooth;
      m_showFallCurve = true;
      m_showSpeechOGram = true;
      m_showHlCanoe = true;
      m_showHearingLoss = true;
    }

    [Group("View_Group")]
    [Label("ShowTarget_Desc")]
    public bool ShowTargets
    {
      get => m_showTargets;
      set => SetProperty(value, ref m_showTargets);
    }
    private bool m_showTargets;

    [Group("View_Group")]
    [Label("ShowThresholdLevel_Desc")]
    public bool ShowThreshold
    {
      get => m_showHearingThreshold;
      set => SetProperty(value, ref m_showHearingThreshold);
    }
    private bool m_showHearingThreshold;

    [Group("View_Group")]
    [Label("ShowUcl_Desc")]
    public bool ShowUcl
    {
      get => m_showUcl;
      set => SetProperty(value, ref m_showUcl);
    }
    private bool m_showUcl;

    [Group("View_Group")]
    [Label("ShowMPO")]
    public bool ShowMpo
    {
      get => m_showMpo;
      set => SetProperty(value, ref m_showMpo);
    }
    private bool m_showMpo;

    [Group("View_Group")]
    [Label("ShowTargetForCurrentLevel_Desc")]
    public bool ShowTargetForCurrentLevel
    {
      get => m_showTargetForCurrentLevel;
      set => SetProperty(value, ref m_showTargetForCurrentLevel);
    }
    private bool m_showTargetForCurrentLevel;

    [Group("Targets_Group")]
    [View(ViewType.IntList, -10, 120)]
    [Label("TargetLevels_Desc")]
    public IObservableCollection<int> TargetLevels
    {
      // When the field is null, this getter stores a new 50/65/80 list and returns it, so readers
      // never get null. Because the new list is kept in the field, later edits to it persist. A
      // null assigned through the setter is replaced on the next read.
      get => m_targetLevels ?? (m_targetLevels = new ObservableCollection<int> { 50, 65, 80 });
      set => SetProperty(value, ref m_targetLevels);
    }
    private IObservableCollection<int> m_targetLevels;

    [Group("View_Group")]
    [Label("ShowTargetAsSpeechOGram")]
    public bool ShowSpeechOGram
    {
      get => m_showSpeechOGram;
      set => SetProperty(value, ref m_showSpeechOGram);
    }
    private bool m_showSpeechOGram;

    [Group("View_Group")]
    [Label("ShowSpeechBanana_Desc")]
    public bool ShowCanoe
    {
      get => m_showHlCanoe;
      set => SetProperty(value, ref m_showHlCanoe);
    }
    private bool m_showHlCanoe;

    [Group("View_Group")]
    [Label("ShowHearingLoss_Desc")]
    public bool ShowHearingLoss
    {
      get => m_showHearingLoss;
      set => SetProperty(value, ref m_showHearingLoss);
    }
    private bool m_showHearingLoss;

    [Group("View_Group")]
    [Label("ShowFallCurve_Desc")]
    public bool ShowFallCurve
    {
      get => m_showFallCurve;
      set => SetProperty(value, ref m_showFallCurve);
    }
    private bool m_showFallCurve;


    [Group("View_Group")]
    [Label("DefaultLsmTest_Desc")]
    [AvailableValuesList(LsmCurveType.Sawtooth, LsmCurveType.Velocity)]
    public LsmCurveType DefaultCurveType
    {
      get => m_defaultCurveType;
      set => SetProperty(value, ref m_defaultCurveType);
    }
    private LsmCurveType m_defaultCurveType;


    /// <summary>
    /// Runs after the object has been deserialized. It works on the field rather than the property,
    /// so a null list stays null here and the TargetLevels getter supplies the defaults later.
    /// Example: a saved [0, 50, 65, 0] becomes [50, 65].
    /// </summary>
    [OnDeserialized]
    internal void OnDeserialized(StreamingContext context)
    {
      // Remove zero entries left over from legacy settings
      m_targetLevels?.RemoveAll(l => l == 0);
    }
  }
}
