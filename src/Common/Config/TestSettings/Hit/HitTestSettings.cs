/*
 * Holds per-test Hit settings: the auto test level, plus a frequency source and a custom frequency
 * list for each of the reference test gain, harmonic distortion, input/output and attack/release
 * tests. When SetProperty reports a change, each frequency-source setter raises PropertyChanged
 * for a computed Is...CustomFrequenciesEnabled flag. That flag is true only for
 * FrequencyToUse.Custom, and the matching custom list names it in its VisibilityBinding. The flags
 * are JsonIgnore and DoNotShow, while the lists are marked JsonProperty.
 */
using System.Collections.Generic;
using Common.Config.Attributes;
using Common.Interfaces.Enums;
using Newtonsoft.Json;
using Seldavex.MvvmTools.Collections.Interfaces;

namespace Common.Config.TestSettings.Hit
{
  public class HitTestSettings : Settings
  {
    [Group("AutoTest_Group")]
    [AvailableValuesList(50, 60)]
    [View(ViewType.ListRadioButton)]
    [Label("TestLevel_Desc")]
    public int AutoTestLevel
    {
      get { return m_autoTestLevel; }
      set { SetProperty(value, ref m_autoTestLevel); }
    }

    #region RefTestGain

    [View(ViewType.ListRadioButton)]
    [AvailableValuesList(FrequencyToUse.Hfa, FrequencyToUse.Custom)]
    [Group("RefTestGain_Group")]
    [Label("FrequencyToUse_Desc")]
    public FrequencyToUse RefTestGainFrequencyToUse
    {
      get { return m_refTestGainFrequencyToUse; }
      set
      {
        // The string must match IsRefTestGainCustomFrequenciesEnabled exactly, or the flag and its
        // VisibilityBinding go stale. It is raised only on a real change, for example Hfa to
        // Custom, but not Custom to Custom.
        if (SetProperty(value, ref m_refTestGainFrequencyToUse))
          OnPropertyChanged("IsRefTestGainCustomFrequenciesEnabled");
      }
    }

    [JsonIgnore]
    [DoNotShow]
    public bool IsRefTestGainCustomFrequenciesEnabled
    {
      get { return RefTestGainFrequencyToUse == FrequencyToUse.Custom; }
    }

    /// <summary>
    /// The setter is private and skips SetProperty. JsonProperty lets Json.NET use it when loading,
    /// and replacing the collection raises no notification. The 125 to 12500 range comes from the
    /// View attribute, not from any check here.
    /// </summary>
    [JsonProperty]
    [View(ViewType.IntList, 125, 12500)]
    [Group("RefTestGain_Group")]
    [Label("CustomFrequencies_Desc")]
    [VisibilityBinding("IsRefTestGainCustomFrequenciesEnabled", false)]
    public IObservableCollection<int> RefTestGainCustomFrequencies
    {
      get { return m_refTestGainCustomFrequencies; }
      private set { m_refTestGainCustomFrequencies = value; }
    }

    #endregion RefTestGain

    #region HarmonicDistortion

    /// <summary>
    /// Offers Auto and Custom, with AvailableValueNames supplying the name Auto. The default of
    /// Auto keeps IsHarmonicDistortionCustomFrequenciesEnabled false until Custom is chosen.
    /// </summary>
    [View(ViewType.ListRadioButton)]
    [AvailableValuesList(FrequencyToUse.Auto, FrequencyToUse.Custom)]
    [AvailableValueNames("Auto")]
    [Group("HarmonicDistortion_Group")]
    [Label("FrequencyToUse_Desc")]
    public FrequencyToUse HarmonicDistortionFrequencyToUse
    {
      get { return m_harmonicDistortionFrequencyToUse; }
      set
      {
        if (SetProperty(value, ref m_harmonicDistortionFrequencyToUse))
          OnPropertyChanged("IsHarmonicDistortionCustomFrequenciesEnabled");
      }
    }

    /// <summary>
    /// A slider from 1 to 5 in steps of 1, defaulting to 3. The setter stores any int without a
    /// range check.
    /// </summary>
    [AccessLevel(AccessLevel.Produciton)]
    [View(ViewType.Slider, 1, 5, 1)]
    [Group("HarmonicDistortion_Group")]
    [Label("THD Number")]
    public int HarmonicDistortionNumber
    {
      get
      {
        return m_harmonicDistortionNumber;
      }
      set
      {
        SetProperty(value, ref m_harmonicDistortionNumber);
      }
    }

    [JsonIgnore]
    [DoNotShow]
    public bool IsHarmonicDistortionCustomFrequenciesEnabled
    {
      get { return HarmonicDistortionFrequencyToUse == FrequencyToUse.Custom; }
    }

    /// <summary>
    /// Unlike the other three custom lists, this setter is public, so any caller can swap the
    /// collection. Like the others, it raises no notification.
    /// </summary>
    [JsonProperty]
    [View(ViewType.IntList, 125, 12500)]
    [Group("HarmonicDistortion_Group")]
    [Label("CustomFrequencies_Desc")]
    [VisibilityBinding("IsHarmonicDistortionCustomFrequenciesEnabled", false)]
    public IObservableCollection<int> HarmonicDistortionCustomFrequencies
    {
      get { return m_harmonicDistortionCustomFrequencies; }
      set { m_harmonicDistortionCustomFrequencies = value; }
    }

    #endregion HarmonicDistortion

    #region InputOutput

    [View(ViewType.ListRadioButton)]
    [AvailableValuesList(FrequencyToUse.Agc, FrequencyToUse.Custom)]
    [Group("InputOutput_Group")]
    [Label("FrequencyToUse_Desc")]
    public FrequencyToUse InputOutputFrequencyToUse
    {
      get { return m_inputOutputFrequencyToUse; }
      set
      {
        if (SetProperty(value, ref m_inputOutputFrequencyToUse))
          OnPropertyChanged("IsInputOutputCustomFrequenciesEnabled");
      }
    }

    /// <summary>
    /// Offered levels are 50, 55, 60 and 65, with a default of 50.
    /// </summary>
    [Group("InputOutput_Group")]
    [View(ViewType.ListRadioButton)]
    [AvailableValuesList(50, 55, 60, 65)]
    [Label("ToneSweepStartFrequency_Desc")]
    [AccessLevel(AccessLevel.Produciton)]
    public int InputOutputStartLevel
    {
      get { return m_inputOutputStartLevel; }
      set { SetProperty(value, ref m_inputOutputStartLevel); }
    }

    /// <summary>
    /// Starts false, so true RMS is off unless it is set or loaded.
    /// </summary>
    private bool m_inputOutputUseTrueRMS;

    [Group("InputOutput_Group")]
    [Label("Use True RMS")]
    [AccessLevel(AccessLevel.Support)]
    public bool InputOutputUseTrueRMS
    {
      get { return m_inputOutputUseTrueRMS; }
      set { SetProperty(value, ref m_inputOutputUseTrueRMS); }
    }

    [JsonIgnore]
    [DoNotShow]
    public bool IsInputOutputCustomFrequenciesEnabled
    {
      get { return InputOutputFrequencyToUse == FrequencyToUse.Custom; }
    }

    [JsonProperty]
    [View(ViewType.IntList, 125, 12500)]
    [Group("InputOutput_Group")]
    [Label("CustomFrequencies_Desc")]
    [VisibilityBinding("IsInputOutputCustomFrequenciesEnabled", false)]
    public IObservableCollection<int> InputOutputCustomFrequencies
    {
      get { return m_inputOutputCustomFrequencies; }
      private set { m_inputOutputCustomFrequencies = value; }
    }

    #endregion InputOutput

    #region AttackRelease

    /// <summary>
    /// Follows the input/output pattern: Agc by default, and Custom turns on
    /// IsAttackReleaseCustomFrequenciesEnabled for the attack/release list.
    /// </summary>
    [View(ViewType.ListRadioButton)]
    [AvailableValuesList(FrequencyToUse.Agc, FrequencyToUse.Custom)]
    [Group("AttackRelease_Group")]
    [Label("FrequencyToUse_Desc")]
    public FrequencyToUse AttackReleaseFrequencyToUse
    {
      get { return m_attackReleaseFrequencyToUse; }
      set
      {
        if (SetProperty(value, ref m_attackReleaseFrequencyToUse))
          OnPropertyChanged("IsAttackReleaseCustomFrequenciesEnabled");
      }
    }

    [JsonIgnore]
    [DoNotShow]
    public bool IsAttackReleaseCustomFrequenciesEnabled
    {
      get { return AttackReleaseFrequencyToUse == FrequencyToUse.Custom; }
    }

    [JsonProperty]
    [View(ViewType.IntList, 125, 12500)]
    [Group("AttackRelease_Group")]
    [Label("CustomFrequencies_Desc")]
    [VisibilityBinding("IsAttackReleaseCustomFrequenciesEnabled", false)]
    public IObservableCollection<int> AttackReleaseCustomFrequencies
    {
      get { return m_attackReleaseCustomFrequencies; }
      private set { m_attackReleaseCustomFrequencies = value; }
    }

    #endregion AttackRelease

    /// <summary>
    /// SetProperty sees only a replacement of the whole list. Add or Remove on the existing list
    /// raises no notification.
    /// </summary>
    [DoNotShow]
    public List<TestId> AutoRunTests
    {
      get { return m_autoRunTests; }
      set { SetProperty(value, ref m_autoRunTests); }
    }

    #region privates

    /// <summary>
    /// 60 is one of the two offered test levels, 50 and 60.
    /// </summary>
    private int m_autoTestLevel = 60;

    /// <summary>
    /// Each FrequencyToUse default is the non-Custom entry of its own offered list (Hfa, Auto, Agc,
    /// Agc). So every Is...CustomFrequenciesEnabled flag starts false, and every custom list starts
    /// empty.
    /// </summary>
    private FrequencyToUse m_refTestGainFrequencyToUse = FrequencyToUse.Hfa;
    private IObservableCollection<int> m_refTestGainCustomFrequencies = new Seldavex.MvvmTools.Collections.ObservableCollection<int>();

    private int m_harmonicDistortionNumber = 3;
    private FrequencyToUse m_harmonicDistortionFrequencyToUse = FrequencyToUse.Auto;
    private IObservableCollection<int> m_harmonicDistortionCustomFrequencies = new Seldavex.MvvmTools.Collections.ObservableCollection<int>();

    private FrequencyToUse m_inputOutputFrequencyToUse = FrequencyToUse.Agc;
    private IObservableCollection<int> m_inputOutputCustomFrequencies = new Seldavex.MvvmTools.Collections.ObservableCollection<int>();
    private int m_inputOutputStartLevel = 50;

    private FrequencyToUse m_attackReleaseFrequencyToUse = FrequencyToUse.Agc;
    private IObservableCollection<int> m_attackReleaseCustomFrequencies = new Seldavex.MvvmTools.Collections.ObservableCollection<int>();

    private List<TestId> m_autoRunTests = new List<TestId>();

    #endregion privates
  }
}
