/*
 * Holds the advanced NAL prescription options as change-notifying properties with fixed defaults;
 * the enum-valued options keep Undefined out of their choices through ExcludedValues.
 */
using Common.Config.Attributes;
using Common.Config.TestSettings.Rem.Fitting.Enum;

namespace Common.Config.TestSettings.Rem.Fitting;

public class FittingNalSettings : Settings
{
    #region fields

    #region backing fields

    private NalLimiting m_limiting = NalLimiting.WideBand;

    private NalReferencePosition m_referencePosition = NalReferencePosition.UnditurbedField;

    /// <summary>
    /// The default of 52 lies inside the slider's 0 to 100 range.
    /// </summary>
    private int m_widebandSignalCompressionThreshold = 52;

    private NalCouplerTargetType m_couplerTargetType = NalCouplerTargetType.REIR;

    #endregion

    #endregion

    #region properties

    [Group("Advanced_Group")]
    [ExcludedValues(NalLimiting.Undefined)]
    [Label("Limiting_Desc")]
    public NalLimiting Limiting
    {
        get => m_limiting;
        set => SetProperty(value, ref m_limiting, nameof(Limiting));
    }

    [Group("Advanced_Group")]
    [ExcludedValues(NalReferencePosition.Undefined)]
    [Label("ReferencePosition_Desc")]
    public NalReferencePosition ReferencePosition
    {
        get => m_referencePosition;
        set => SetProperty(value, ref m_referencePosition, nameof(ReferencePosition));
    }

    /// <summary>
    /// The setter does no range check; the 0 to 100 range in steps of 1 is declared only for the
    /// slider view.
    /// </summary>
    [Group("Advanced_Group")]
    [Label("WidebandSignalCompressionThreshold_Desc")]
    [View(ViewType.Slider, 0, 100, 1)]
    public int WidebandSignalCompressionThreshold
    {
        get => m_widebandSignalCompressionThreshold;
        set => SetProperty(value, ref m_widebandSignalCompressionThreshold, nameof(WidebandSignalCompressionThreshold));
    }

    [Group("Advanced_Group")]
    [ExcludedValues(NalCouplerTargetType.Undefined)]
    [Label("CouplerTargetType_Desc")]
    public NalCouplerTargetType CouplerTargetType
    {
        get => m_couplerTargetType;
        set => SetProperty(value, ref m_couplerTargetType, nameof(CouplerTargetType));
    }

    #endregion
}
