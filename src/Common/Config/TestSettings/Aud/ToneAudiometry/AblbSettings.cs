/*
 * Holds one technician-restricted option, the tone pulse period, which starts at 1000 and is
 * edited with a slider whose bounds are 100 to 4000.
 */
using Common.Config.Attributes;
using Common.Interfaces.Enums;

namespace Common.Config.TestSettings.Aud.ToneAudiometry
{
  public class AblbSettings : Settings
  {
    private int m_pulsePeriod = 1000;

    [Group("Signal_Group")]
    [Label("Pulse Period")]
    [View(ViewType.Slider, 100, 4000, 50, false)]
    [AccessLevel(Interfaces.Enums.AccessLevel.RestrictedTechnician)]
    public int PulsePeriod
    {
      get { return m_pulsePeriod; }
      set
      {
        SetProperty(value, ref m_pulsePeriod);
      }
    }

  }
}
