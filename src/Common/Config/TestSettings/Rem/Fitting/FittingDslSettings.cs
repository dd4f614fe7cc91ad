/*
 * Holds two advanced DSL fitting choices, the verification signal and the acoustic environment,
 * each as a change-notifying property backed by a field. A new instance starts with speech in a
 * quiet environment. The Undefined member of each enum is listed in ExcludedValues.
 */
using Common.Config.Attributes;
using Common.Config.TestSettings.Rem.Fitting.Enum;

namespace Common.Config.TestSettings.Rem.Fitting
{
  public class FittingDslSettings : Settings
  {
    [Label("VerificationSignal_Desc")]
    [ExcludedValues(FittingVerificationSignal.Undefined)]
    [Group("Advanced_Group")]
    public FittingVerificationSignal VerificationSignal
    {
      get => m_verificationSignal;
      set => SetProperty(value, ref m_verificationSignal);
    }
    [Label("EnvironmentType_Desc")]
    [ExcludedValues(FittingEnvironmentType.Undefined)]
    [Group("Advanced_Group")]
    public FittingEnvironmentType EnvironmentType
    {
      get => m_environmentType;
      set => SetProperty(value, ref m_environmentType);
    }

    private FittingVerificationSignal m_verificationSignal = FittingVerificationSignal.Speech;
    private FittingEnvironmentType m_environmentType = FittingEnvironmentType.Quiet;
  }
}
