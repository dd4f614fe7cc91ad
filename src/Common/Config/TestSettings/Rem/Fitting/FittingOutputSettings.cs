/*
 * Holds a fitting's output setup: the transducer, whether bone conduction is used, and the RECD
 * transform type. Each is a change-notifying property. A new instance starts with Tdh, bone
 * enabled and HA2_Tip, and the Undefined enum members are listed in ExcludedValues.
 */
using Common.Config.Attributes;
using Common.Config.TestSettings.Rem.Fitting.Enum;


namespace Common.Config.TestSettings.Rem.Fitting
{
  public class FittingOutputSettings : Settings
  {
    [Label("Transducer_Desc")]
    [ExcludedValues(FittingTransducer.Undefined)]
    [Group("Setup_Group")]
    public FittingTransducer FittingTransducer
    {
      get => m_fittingTransducer;
      set => SetProperty(value, ref m_fittingTransducer);
    }
    [Label("UseBone_Desc")]
    [Group("Setup_Group")]
    public bool UseBone
    {
      get => m_useBone;
      set => SetProperty(value, ref m_useBone);
    }
    [Label("Recd_Transform_Type")]
    [ExcludedValues(RecdType.Undefined)]
    [Group("Setup_Group")]
    public RecdType RecdType
    {
      get => m_recdType;
      set => SetProperty(value, ref m_recdType);
    }

    private FittingTransducer m_fittingTransducer = FittingTransducer.Tdh;
    private bool m_useBone = true;
    private RecdType m_recdType = RecdType.HA2_Tip;
  }
}
