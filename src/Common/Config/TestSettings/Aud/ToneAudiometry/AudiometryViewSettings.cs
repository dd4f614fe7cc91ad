/*
 * Persists display toggles for the audiogram, each changed through SetProperty so views are
 * notified. Dual plot, 5 dB levels, speech banana, phonemes and hearing-loss regions start on. The
 * transducer watermark, unmasked points, common sounds and audio symbols start off. The last two
 * properties store nothing themselves. They forward to the speech banana and hearing-loss region
 * settings of the AudSettings in m_audSettings. That field is internal and never assigned in this
 * class, so they yield null until code in the same assembly sets it.
 */
using Common.Config.Attributes;
using Common.Config.TestSettings.Aud.Speech;
using Newtonsoft.Json;

namespace Common.Config.TestSettings.Aud.ToneAudiometry
{
  /// <summary>
  /// Settings for showing additional data in the audiogram.
  /// </summary>
  public class AudiometryViewSettings : Settings
  {
    private bool m_useDualPlot = true;
    private bool m_show5dBLevels = true;
    private bool m_showSpeechBanana = true;
    private bool m_showSpeechPhonemes = true;
    /// <summary>
    /// Backs the ShowHearingLoss property.
    /// </summary>
    private bool m_showHearingLossRegions = true;
    private bool m_showTransducerWatermark;
    private bool m_showUnmaskedPoints;
    private bool m_showCommonSounds;
    private bool m_showAudioSymbols;

    #region AudSettings

    /// <summary>
    /// Source for the two forwarding properties at the end of the class; while it is null, both
    /// return null.
    /// </summary>
    internal AudSettings m_audSettings;

    #endregion

    #region Ctors

    public AudiometryViewSettings()
    {
    }

    #endregion

    [Group("View_Group")]
    [Label("UseDualPlot_Desc")]
    public bool UseDualPlot
    {
      get { return m_useDualPlot; }
      set
      {
        SetProperty(value, ref m_useDualPlot);
      }
    }

    [Group("View_Group")]
    [Label("ShowUnmaskedPoints_Desc")]
    public bool ShowUnmaskedPoints
    {
      get { return m_showUnmaskedPoints; }
      set
      {
        SetProperty(value, ref m_showUnmaskedPoints);
      }
    }

    [Group("View_Group")]
    [Label("Show5dBLevels_Desc")]
    public bool Show5dBLevels
    {
      get { return m_show5dBLevels; }
      set
      {
        SetProperty(value, ref m_show5dBLevels);
      }
    }

    [Group("View_Group")]
    [Label("ShowSpeechBanana_Desc")]
    public bool ShowSpeechBanana
    {
      get { return m_showSpeechBanana; }
      set
      {
        SetProperty(value, ref m_showSpeechBanana);
      }
    }

    [Group("View_Group")]
    [Label("ShowSpeechPhonemes_Desc")]
    public bool ShowSpeechPhonemes
    {
      get { return m_showSpeechPhonemes; }
      set
      {
        SetProperty(value, ref m_showSpeechPhonemes);
      }
    }

    [Group("View_Group")]
    [Label("ShowHearingLoss_Desc")]
    public bool ShowHearingLoss
    {
      get { return m_showHearingLossRegions; }
      set
      {
        SetProperty(value, ref m_showHearingLossRegions);
      }
    }

    /// <summary>
    /// Hidden from the settings editor, so it can change only from code or stored values. It starts
    /// as false.
    /// </summary>
    [Group("View_Group")]
    [DoNotShow]
    public bool ShowAudioSymbols
    {
      get { return m_showAudioSymbols; }
      set
      {
        SetProperty(value, ref m_showAudioSymbols);
      }
    }

    [Group("View_Group")]
    [Label("ShowCommonSounds_Desc")]
    public bool ShowCommonSounds
    {
      get { return m_showCommonSounds; }
      set
      {
        SetProperty(value, ref m_showCommonSounds);
      }
    }

    [Group("View_Group")]
    [Label("ShowTransducerWatermark_Desc")]
    public bool ShowTransducerWatermark
    {
      get { return m_showTransducerWatermark; }
      set
      {
        SetProperty(value, ref m_showTransducerWatermark);
      }
    }

    /// <summary>
    /// Marked JsonIgnore so the forwarded banana settings are not stored a second time inside this
    /// object.
    /// </summary>
    [JsonIgnore, DoNotShow]
    public SpeechBananaSettings SpeechBananaSettings => m_audSettings?.SpeechBananaSettings;

    [JsonIgnore, DoNotShow]
    public HearingLossRegionSettings HearingLossRegionSettings => m_audSettings?.HearingLossRegionSettings;
  }
}
