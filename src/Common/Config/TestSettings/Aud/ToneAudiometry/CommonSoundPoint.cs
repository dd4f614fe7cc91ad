/*
 * Defines two audiogram point types built on TonePoint. PhonemePoint attaches a phoneme label and
 * CommonSoundPoint attaches an icon name, each marked for JSON. CommonSoundPoint resolves its icon
 * lazily from that name and caches the result.
 */
using System.Windows;
using Newtonsoft.Json;
using Common.Icons;

namespace Common.Config.TestSettings.Aud.ToneAudiometry
{
  public class PhonemePoint : TonePoint
  {
    private string m_phoneme;

    public PhonemePoint()
    {
    }

    public PhonemePoint(double frequency, double level, string phoneme = null)
        : base(frequency, level)
    {
      m_phoneme = phoneme;
    }

    public PhonemePoint(Point point, string phoneme = null)
        : base(point)
    {
      m_phoneme = phoneme;
    }

    [JsonProperty]
    public string Phoneme
    {
      get { return m_phoneme; }
      set { SetProperty(value, ref m_phoneme); }
    }
  }

  public class CommonSoundPoint : TonePoint
  {
    private string m_iconName;
    private UIElement m_icon;

    public CommonSoundPoint()
    {
    }

    public CommonSoundPoint(double frequency, double level, string iconName = null)
        : base(frequency, level)
    {
      m_iconName = iconName;
    }

    [JsonProperty]
    public string IconName
    {
      get { return m_iconName; }
      set
      {
        if (SetProperty(value, ref m_iconName))
        {
          // Clearing the cached icon makes the next Icon read resolve the new name; raising Icon
          // makes bound views fetch it again.
          m_icon = null;
          OnPropertyChanged(nameof(Icon));
        }
      }
    }

    public UIElement Icon
    {
      // Caches the resolved icon. If GetIcon returns null, the lookup is repeated on every read.
      get { return m_icon ?? (m_icon = IconFromNameConverter.GetIcon(m_iconName)); }
    }
  }
}
