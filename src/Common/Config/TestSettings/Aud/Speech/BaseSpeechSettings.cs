/*
 * Holds the start-up, signal, scoring and auto-play options shared by speech tests, each stored in
 * a protected field and changed through SetProperty so the base Settings class can report changes.
 * Attributes on each property tell the settings editor how to group, label and offer its values.
 * DefaultOutputType and AllowDefaultBcOutput are linked: choosing a bone-conduction output forces
 * AllowDefaultBcOutput on and disables its editor through IsAllowDefaultBcOutputEnabled.
 * ExcludedSignals asks the hardware manager at read time whether a CD drive exists, so the Cd
 * input can be dropped from the choices.
 */
using System.Collections.Generic;
using Common.Config.Attributes;
using Common.Config.TestSettings.Common;
using Common.Interfaces.Enums;
using Common.Interfaces.Hardware;
using Common.SuiteTools;
using Newtonsoft.Json;

namespace Common.Config.TestSettings.Aud.Speech
{
  [JsonObject]
  public class BaseSpeechSettings : Settings
  {
    protected bool m_useWeightedScoring;
    protected OutputType m_defaultOutputType;
    protected bool m_defaultStartWordlist;
    protected bool m_allowDefaultBcOutput;
    protected bool m_autoLockMaskingLevel;
    protected bool m_separateMaskedScore;
    /// <summary>
    /// Starting level; 30 falls within the 0 to 80 range, step 5, given to the editor attribute
    /// below.
    /// </summary>
    protected int m_defaultLevel = 30;
    protected SignalType m_defaultSignal = SignalType.Live;
    /// <summary>
    /// Starts as true here; SpeechRecognitionSettings sets it to false in its own constructor.
    /// </summary>
    protected bool m_autoPlayNextWord = true;

    public BaseSpeechSettings()
    {
      // Masked and unmasked scores start separated only when the region code is exactly "DE"; any
      // other region starts with false.
      m_separateMaskedScore = CultureProps.RegionCode == "DE";
    }

    [Group("StartUp_Group")]
    [Config.Attributes.View(ViewType.ComboBox)]
    [AvailableValuesRange(0, 80, 5)]
    [Label("DefaultLevel_Desc")]
    public int DefaultLevel
    {
      get { return m_defaultLevel; }
      set
      {
        SetProperty(value, ref m_defaultLevel);
      }
    }

    [Group("StartUp_Group")]
    [Label("DefaultOutput_Desc")]
    [AvailableValuesResolver("TransducerOutputsWithUndefined", "Common.Config.TestSettings.Common.AvailableOutputsHelper")]
    [AvailableValueNames("SameAsTone_Desc")]
    public OutputType DefaultOutputType
    {
      get { return m_defaultOutputType; }
      set
      {
        // The follow-up steps run only when SetProperty reports a change, so assigning the current
        // output again does nothing.
        if (SetProperty(value, ref m_defaultOutputType))
        {
          // Raised so the editor bound to IsAllowDefaultBcOutputEnabled re-evaluates whether
          // AllowDefaultBcOutput can be edited.
          OnPropertyChanged(nameof(IsAllowDefaultBcOutputEnabled));

          // A bone-conduction default output implies BC output is allowed, so the flag is forced
          // on. Switching back to another output leaves the flag as it was.
          if (m_defaultOutputType.IsBC())
          {
            AllowDefaultBcOutput = true;
          }
        }
      }
    }

    [DoNotShow, JsonIgnore]
    public bool IsAllowDefaultBcOutputEnabled
    {
      // False while the default output is bone conduction, which disables the AllowDefaultBcOutput
      // editor through its EnabledBinding.
      get { return !DefaultOutputType.IsBC(); }
    }

    [Group("StartUp_Group")]
    [Label("AllowDefaultBcOutput_Desc")]
    [EnabledBinding(nameof(IsAllowDefaultBcOutputEnabled))]
    public bool AllowDefaultBcOutput
    {
      get
      {
        return m_allowDefaultBcOutput;
      }
      set
      {
        SetProperty(value, ref m_allowDefaultBcOutput);
      }
    }

    [Group("StartUp_Group")]
    [Label("DefaultInput_Desc")]
    [AvailableValuesList(
      SignalType.Fix,
      SignalType.Live,
      SignalType.Cd)]
    [ExcludedValues(nameof(ExcludedSignals))]
    public SignalType DefaultSignal
    {
      get { return m_defaultSignal; }
      set
      {
        SetProperty(value, ref m_defaultSignal);
      }
    }

    [Group("StartUp_Group")]
    [Label("DefaultStartWordlist_Desc")]
    public bool DefaultStartWordlist
    {
      get { return m_defaultStartWordlist; }
      set
      {
        SetProperty(value, ref m_defaultStartWordlist);
      }
    }

    [Group("Signal_Group")]
    [Label("AutoLockMaskingLevel")]
    public bool AutoLockMaskingLevel
    {
      get { return m_autoLockMaskingLevel; }
      set
      {
        SetProperty(value, ref m_autoLockMaskingLevel);
      }
    }

    #region Inputs

    [DoNotShow, JsonIgnore]
    public IList<SignalType> ExcludedSignals
    {
      get
      {
        // Recomputed on every read. Cd is excluded only when a hardware manager resolves and
        // reports no CD drive. If none resolves, the null-conditional yields null, the comparison
        // with false fails, and null is returned rather than an empty list.
        IHardwareManager hardwareManager = SuiteProps.Resolve<IHardwareManager>();
        if (hardwareManager?.IsCdRomAvailable == false)
        {
          return new List<SignalType>() { SignalType.Cd };
        }

        return null;
      }
    }
    #endregion

    [Group("Scoring_Group")]
    [Label("UseWeightedScoring_Desc")]
    [AccessLevel(Interfaces.Enums.AccessLevel.Technician)]
    public bool UseWeightedScoring
    {
      get { return m_useWeightedScoring; }
      set
      {
        SetProperty(value, ref m_useWeightedScoring);
      }
    }

    [Group("Scoring_Group")]
    [Label("SeparateMaskedAndUnmasked_Desc")]
    [AccessLevel(Interfaces.Enums.AccessLevel.Technician)]
    public bool SeparateMaskedScore
    {
      get { return m_separateMaskedScore; }
      set
      {
        SetProperty(value, ref m_separateMaskedScore);
      }
    }

    [Group("AutoPlay_Group")]
    [Label("AutoPlayNextWord_Desc")]
    public bool AutoPlayNextWord
    {
      get { return m_autoPlayNextWord; }
      set
      {
        SetProperty(value, ref m_autoPlayNextWord);
      }
    }
  }
}
