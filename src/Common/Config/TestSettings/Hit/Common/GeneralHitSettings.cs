/*
 * Holds the general Hit test settings: standard, curve interpolation and smoothing, curve
 * visibility, sweep and RMS start frequencies, RMS weighting and calibration level. Each property
 * wraps a private field and writes through the base SetProperty. Its attributes give the group,
 * label, offered or excluded values, view kind and access level.
 */
using Common.Config.Attributes;
using Common.Interfaces.Core.Hit;
using Common.Interfaces.Enums;
using Common.SuiteTools;

namespace Common.Config.TestSettings.Hit.Common
{
  public class GeneralHitSettings : Settings
  {
    private HitStandard m_standard;
    /// <summary>
    /// Starts at 250, which is in ToneSweepStartFrequency's offered list (125 to 500).
    /// RmsStartFrequency below starts at 200, which is also in its own list.
    /// </summary>
    private int m_toneSweepStartFrequency = 250;
    /// <summary>
    /// The standard comes from CultureProps.HitStandard when the object is built, so a new instance
    /// follows the culture's standard rather than a fixed default.
    /// </summary>
    public GeneralHitSettings()
    {
      m_standard = CultureProps.HitStandard;
    }

    [Group("Advanced_Group")]
    [ExcludedValues(HitStandard.None)]
    [Label("Standard_Group")]
    [AccessLevel(AccessLevel.Produciton)]
    public HitStandard Standard
    {
      get { return m_standard; }
      set { SetProperty(value, ref m_standard); }
    }

    private int m_rmsStartFrequency = 200;
    private bool m_showReferenceCurve;
    private bool m_showFullToneCurve;
    private InterpolationMethod m_interpolate = InterpolationMethod.linear;
    private int m_smoothIndex = 5;
    private double m_calibrationSignalLevel = 94.0;

    [Group("View_Group")]
    [Label("InterpolateCurves_Desc")]
    [ExcludedValues(InterpolationMethod.none)]
    [AccessLevel(AccessLevel.Engineer)]
    public InterpolationMethod Interpolate
    {
      get { return m_interpolate; }
      set { SetProperty(value, ref m_interpolate); }
    }

    /// <summary>
    /// The default of 5 is one of the offered values. The setter does not clamp, so values outside
    /// 0 to 11 are stored as given.
    /// </summary>
    [Group("View_Group")]
    [Label("SmoothIndex_Desc")]
    [AvailableValuesList(0, 3, 5, 7, 9, 11)]
    [View(ViewType.Slider, 0, 11)]
    public int SmoothIndex
    {
      get { return m_smoothIndex; }
      set { SetProperty(value, ref m_smoothIndex); }
    }

    [Group("View_Group")]
    [Label("ShowReferenceCurve_Desc")]
    public bool ShowReferenceCurve
    {
      get { return m_showReferenceCurve; }
      set { SetProperty(value, ref m_showReferenceCurve); }
    }

    [Group("View_Group")]
    [Label("Show Full Tone Curve")]
    [AccessLevel(AccessLevel.SpecialSupport)]
    public bool ShowFullToneCurve
    {
      get { return m_showFullToneCurve; }
      set { SetProperty(value, ref m_showFullToneCurve); }
    }

    [Group("Analyzer_Group")]
    [AvailableValuesList(125, 200, 250, 300, 500)]
    [View(ViewType.ListRadioButton)]
    [Label("ToneSweepStartFrequency_Desc")]
    [AccessLevel(AccessLevel.Produciton)]
    public int ToneSweepStartFrequency
    {
      get { return m_toneSweepStartFrequency; }
      set { SetProperty(value, ref m_toneSweepStartFrequency); }
    }

    [Group("Analyzer_Group")]
    [AvailableValuesList(125, 160, 200, 250, 300)]
    [View(ViewType.ListRadioButton)]
    [Label("Start RMS Calculation from Frequency")]
    [AccessLevel(AccessLevel.SpecialSupport)]
    public int RmsStartFrequency
    {
      get { return m_rmsStartFrequency; }
      set { SetProperty(value, ref m_rmsStartFrequency); }
    }

    [Group("Analyzer_Group")]
    [Label("RMS Weighting")]
    [AccessLevel(AccessLevel.SpecialSupport)]
    [ExcludedValues(WeightingType.NoWeighting)]
    public WeightingType RmsWeighting
    {
      get
      {
        return m_rmsWeighting;
      }
      set
      {
        SetProperty(value, ref m_rmsWeighting);
      }
    }

    /// <summary>
    /// Declared protected with no initializer, so it starts at the enum's zero value until it is
    /// set. That value is not checked against RmsWeighting's NoWeighting exclusion.
    /// </summary>
    protected WeightingType m_rmsWeighting;

    /// <summary>
    /// Marked DoNotShow and given no group or label, unlike the other properties. It starts at
    /// 94.0.
    /// </summary>
    [DoNotShow]
    public double CalibrationSignalLevel
    {
      get
      {
        return m_calibrationSignalLevel;
      }
      set
      {
        SetProperty(value, ref m_calibrationSignalLevel);
      }
    }
  }
}
