/*
 * Holds one persisted flag that controls whether grades are shown; it starts off.
 */
using Common.Config.Attributes;

namespace Common.Config.TestSettings.Aud.ToneAudiometry
{
  public class ActSettings : Settings
  {
    private bool m_showGrades;

    [Group("View_Group")]
    [Label("Show_Grades")]
    public bool ShowGrades
    {
      get { return m_showGrades; }
      set
      {
        SetProperty(value, ref m_showGrades);
      }
    }
  }
}
