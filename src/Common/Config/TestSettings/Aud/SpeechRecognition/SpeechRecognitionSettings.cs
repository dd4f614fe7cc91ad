/*
 * Adds speech-recognition options to the shared speech settings and keeps the offered SRT
 * calculation methods in step with the norm curve settings. Assigning SpeechNormSettings moves the
 * PropertyChanged subscription to the new object and rebuilds the method list. Later SelectedCurve
 * changes trigger the same rebuild. The norm-curve method is offered only while a non-empty curve
 * is selected, and when the current method leaves the list it falls back to ArithmeticMean.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Common.Config.Attributes;
using Common.Config.TestSettings.Aud.Common;
using Common.Config.TestSettings.Aud.Speech;
using Common.Interfaces.Enums;
using Seldavex.MvvmTools.Collections;
using Newtonsoft.Json;

namespace Common.Config.TestSettings.Aud.SpeechRecognition
{
  public class SpeechRecognitionSettings : BaseSpeechSettings
  {
    private ObservableCollection<object> m_srtCalculationMethods;
    private SpeechNormCurveSettings m_speechNormSettings;
    private bool m_reverseArrows;
    private bool m_resetAtRetestLevel = true;
    private SrtCalculationMethod m_srtCalcualtionMethod = SrtCalculationMethod.ArithmeticMean;
    private bool m_showOnlyCurrentScore = true;
    private DefaultSpeechLevelMethod m_defaultLevelMethod = DefaultSpeechLevelMethod.Pta;

    public SpeechRecognitionSettings()
    {
      // Runs after the base constructor, so auto-play of the next word starts off for this test,
      // unlike the base default of true.
      m_autoPlayNextWord = false;
    }

    [DoNotShow, JsonIgnore]
    internal SpeechNormCurveSettings SpeechNormSettings
    {
      get
      {
        return m_speechNormSettings;
      }
      set
      {
        // Assigning the same instance again returns early, which avoids a second subscription and
        // a needless rebuild.
        if (ReferenceEquals(m_speechNormSettings, value))
          return;

        // Detaches from the previous object so its curve changes no longer rebuild this list.
        if (m_speechNormSettings != null)
        {
          // Unsubscribe
          m_speechNormSettings.PropertyChanged -= OnSpeechNormSettingsPropChanged;
        }

        m_speechNormSettings = value;

        if (m_speechNormSettings != null)
        {
          // Subscribe
          m_speechNormSettings.PropertyChanged += OnSpeechNormSettingsPropChanged;
        }

        // Rebuilds even when set to null, which removes the norm-curve method.
        UpdateSrtCalculationMethods();
      }
    }

    [Group("StartUp_Group")]
    [Config.Attributes.View(ViewType.ComboBox)]
    [AvailableValuesList(
      DefaultSpeechLevelMethod.Default,
      DefaultSpeechLevelMethod.Pta,
      DefaultSpeechLevelMethod.PtaPlus20,
      DefaultSpeechLevelMethod.PtaPlus25,
      DefaultSpeechLevelMethod.PtaPlus30,
      DefaultSpeechLevelMethod.PtaPlus40,
      DefaultSpeechLevelMethod.PtaPlus50,
      DefaultSpeechLevelMethod.PtaDiv2Plus50)]
    [Label("DefalutLevelMethod_Desc")]
    [AccessLevel(Interfaces.Enums.AccessLevel.Technician)]
    public DefaultSpeechLevelMethod DefaultLevelMethod
    {
      get { return m_defaultLevelMethod; }
      set
      {
        SetProperty(value, ref m_defaultLevelMethod);
      }
    }

    [Group("Scoring_Group")]
    [Label("ResetAtRetestLevel_Desc")]
    public bool ResetAtRetestLevel
    {
      get { return m_resetAtRetestLevel; }
      set
      {
        SetProperty(value, ref m_resetAtRetestLevel);
      }
    }

    #region SrtCalcualtionMethod
    [Group("Scoring_Group")]
    [Label("SrtCalculationMethod_Desc")]
    [AvailableValuesProperty("AvailableSrtCalculationMethods")]
    [AccessLevel(Interfaces.Enums.AccessLevel.Technician)]
    public SrtCalculationMethod SrtCalcualtionMethod
    {
      get { return m_srtCalcualtionMethod; }
      set
      {
        SetProperty(value, ref m_srtCalcualtionMethod);
      }
    }

    /// <summary>
    /// List of SRT calculation methdods, Used for changed detection in case <see cref="SrtCalcualtionMethod"/> holds an old value.
    /// </summary>
    [DoNotShow]
    [JsonIgnore]
    public IList<object> AvailableSrtCalculationMethods
    {
      get
      {
        // The list is built lazily on first read. That first build can also reset
        // SrtCalcualtionMethod: a stored norm-curve method with no usable norm settings becomes
        // ArithmeticMean.
        if (m_srtCalculationMethods == null)
        {
          UpdateSrtCalculationMethods();
        }

        return m_srtCalculationMethods;
      }
    }


    private void UpdateSrtCalculationMethods()
    {
      if (m_srtCalculationMethods == null)
      {
        // These three methods are always offered; only the norm-curve method is ever added or
        // removed.
        m_srtCalculationMethods = new ObservableCollection<object>
        {
          SrtCalculationMethod.ArithmeticMean,
          SrtCalculationMethod.ArithmeticMeanOfBiggestNegativeAndSmallestPositiveIntensity,
          SrtCalculationMethod.UsingPollockFormula
        };
      }

      // Example: selecting a curve file with points appends the norm-curve method as the fourth
      // entry, and switching back to "--" (empty Curves) removes it again.
      if (m_speechNormSettings != null && !m_speechNormSettings.IsEmpty)
      {
        // Add Norm-Curve method if missing
        if (!m_srtCalculationMethods.Contains(SrtCalculationMethod.UsingDiagnosticAudiometryNormCurve))
        {
          m_srtCalculationMethods.Add(SrtCalculationMethod.UsingDiagnosticAudiometryNormCurve);
        }
      }
      else
      {
        // Remove Norm-Curve method
        m_srtCalculationMethods.Remove(SrtCalculationMethod.UsingDiagnosticAudiometryNormCurve);
      }

      // Raised after the list is edited so bound views refresh the offered choices.
      OnPropertyChanged(nameof(AvailableSrtCalculationMethods));

      // The fallback goes through the property setter, so the change is reported like any user
      // edit.
      if (!m_srtCalculationMethods.Contains(SrtCalcualtionMethod))
      {
        SrtCalcualtionMethod = SrtCalculationMethod.ArithmeticMean;
      }
    }

    private void OnSpeechNormSettingsPropChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
    {
      switch (propertyChangedEventArgs.PropertyName)
      {
        // Only selection changes matter; setting SelectedCurveFileName also passes through
        // SelectedCurve and therefore lands here.
        case nameof(SpeechNormSettings.SelectedCurve):
          {
            // Events from senders of any other type are ignored.
            var normCurveSettings = sender as SpeechNormCurveSettings;
            if (normCurveSettings != null)
            {
              UpdateSrtCalculationMethods();
            }

            break;
          }
      }
    }
    #endregion

    [Group("Scoring_Group")]
    [Label("ShowOnlyCurrentScore_Desc")]
    public bool ShowOnlyCurrentScore
    {
      get { return m_showOnlyCurrentScore; }
      set
      {
        SetProperty(value, ref m_showOnlyCurrentScore);
      }
    }

    [Group("Keyboard_Group")]
    [Label("ReverseKeyboardArrows_Desc")]
    public bool ReverseArrows
    {
      get { return m_reverseArrows; }
      set
      {
        SetProperty(value, ref m_reverseArrows);
      }
    }
  }
}
