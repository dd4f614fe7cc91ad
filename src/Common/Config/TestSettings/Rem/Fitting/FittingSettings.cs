/*
 * Root of the per-user, patient-flagged Rem fitting settings. It keeps one prescription rule for
 * each measurement family, taken from the culture default or else the first supported rule. It
 * lazily creates its client, output, NAL and DSL child settings. Hearing aid data is not stored
 * here; it is read through a HearingAidManager shared via SuiteProps, and that manager's left and
 * right changes are relayed as change notices on this object. The get and set methods map test ids
 * onto the three rules, and a custom rule is left out of the JSON.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Common.Config.Attributes;
using Common.Config.TestSettings.Common;
using Common.Interfaces.Enums;
using Common.SuiteTools;
using Seldavex.MvvmTools.Collections;
using Seldavex.MvvmTools.Collections.Interfaces;
using Newtonsoft.Json;

namespace Common.Config.TestSettings.Rem.Fitting;

[UserSpecific]
[SettingFlags(ModuleId.Rem, Interfaces.Setup.SettingFlags.PatientSpecific)]
public class FittingSettings : RootSettings
{
    #region fields

    #region private

    /// <summary>
    /// Rule for Reig tests. Rear, Rast and RearAuto share the rear rule and Hitg uses the coupler
    /// rule, as mapped in SetPrescriptionType and GetPrescriptionType.
    /// </summary>
    private FittingPrescriptionType m_reigFittingPrescriptionType;

    private FittingPrescriptionType m_rearFittingPrescriptionType;

    private FittingPrescriptionType m_couplerFittingPrescriptionType;

    private FittingClientSettings m_fittingClientSettings;

    private FittingOutputSettings m_fittingOutputSettings;

    private FittingNalSettings m_fittingNalSettings;

    private FittingDslSettings m_fittingDslSettings;

    private readonly HearingAidManager m_hearingAidManager;

    #endregion

    #endregion

    #region constructors

    public FittingSettings()
    {
        // Validate whether the prescription type are supported
        m_reigFittingPrescriptionType = CultureProps.FittingPrescriptionType;
        // If the culture default is not supported for Reig, the first enum value that is supported
        // is taken, and FirstOrDefault yields the enum's default value when none qualifies. The
        // rear and coupler rules below repeat this with their own support tests, so the three
        // rules can end up different.
        if (!m_reigFittingPrescriptionType.IsReigFittingSupported())
        {
            // Set default supported fitting prescription rule
            m_reigFittingPrescriptionType =
                System.Enum.GetValues(typeof(FittingPrescriptionType)).Cast<FittingPrescriptionType>().FirstOrDefault(x => x.IsReigFittingSupported());
        }

        // Validate whether the prescription type are supported
        m_rearFittingPrescriptionType = CultureProps.FittingPrescriptionType;
        if (!m_rearFittingPrescriptionType.IsRearFittingSupported())
        {
            // Set default supported fitting prescription rule
            m_rearFittingPrescriptionType =
                System.Enum.GetValues(typeof(FittingPrescriptionType)).Cast<FittingPrescriptionType>().FirstOrDefault(x => x.IsRearFittingSupported());
        }

        // Validate whether the prescription type are supported
        m_couplerFittingPrescriptionType = CultureProps.FittingPrescriptionType;
        if (!m_couplerFittingPrescriptionType.IsHitFittingSupported())
        {
            // Set default supported fitting prescription rule
            m_couplerFittingPrescriptionType =
                System.Enum.GetValues(typeof(FittingPrescriptionType)).Cast<FittingPrescriptionType>().FirstOrDefault(x => x.IsHitFittingSupported());
        }

        // Reuses the HearingAidManager already registered with SuiteProps and registers a new one
        // only when none resolves, so every FittingSettings instance reads the same hearing aids.
        m_hearingAidManager = SuiteProps.Resolve<HearingAidManager>() ?? SuiteProps.Register<HearingAidManager>(new HearingAidManager());
        // Needed so that the LeftHearingAidSettings and RightHearingAidSettings pass-throughs
        // announce changes made in the manager.
        m_hearingAidManager.PropertyChanged += OnHearingAidManagerPropertyChanged;
    }

    #endregion

    #region properties

    [JsonIgnore]
    public HearingAidManager HearingAidManager => m_hearingAidManager;

    private void OnHearingAidManagerPropertyChanged(object sender, PropertyChangedEventArgs args)
    {
        switch (args.PropertyName)
        {
            // nameof yields the plain member name, here LeftHearingAid, which must match the name
            // the manager raises; other property names are ignored.
            case nameof(m_hearingAidManager.LeftHearingAid):
                OnPropertyChanged(nameof(LeftHearingAidSettings));
                break;
            case nameof(m_hearingAidManager.RightHearingAid):
                OnPropertyChanged(nameof(RightHearingAidSettings));
                break;
        }
    }

    public FittingClientSettings FittingClientSettings
    {
        // Never returns null: a missing or nulled child is replaced by a new default instance on
        // the next read, and the other child settings below work the same way.
        get { return m_fittingClientSettings ?? (m_fittingClientSettings = new FittingClientSettings()); }
        set { SetProperty(value, ref m_fittingClientSettings, nameof(FittingClientSettings)); }
    }

    /// <summary>
    /// JsonIgnore, as on the other manager-backed properties, keeps hearing aid data out of the
    /// serialized settings.
    /// </summary>
    [JsonIgnore]
    public IObservableCollection<HearingAidSettings> AvailableHearingAidPresets => m_hearingAidManager.AvailableHearingAidPresets;

    public FittingOutputSettings FittingOutputSettings
    {
        get { return m_fittingOutputSettings ?? (m_fittingOutputSettings = new FittingOutputSettings()); }
        set { SetProperty(value, ref m_fittingOutputSettings, nameof(FittingOutputSettings)); }
    }

    public FittingNalSettings FittingNalSettings
    {
        get { return m_fittingNalSettings ?? (m_fittingNalSettings = new FittingNalSettings()); }
        set { SetProperty(value, ref m_fittingNalSettings, nameof(FittingNalSettings)); }
    }

    public FittingDslSettings FittingDslSettings
    {
        get { return m_fittingDslSettings ?? (m_fittingDslSettings = new FittingDslSettings()); }
        set { SetProperty(value, ref m_fittingDslSettings, nameof(FittingDslSettings)); }
    }

    public HearingAidSettings GetHearingAidSettings(Earside earside)
    {
        return earside == Earside.Left ? LeftHearingAidSettings : RightHearingAidSettings;
    }

    [JsonIgnore]
    public HearingAidSettings LeftHearingAidSettings => m_hearingAidManager.LeftHearingAid;

    [JsonIgnore]
    public HearingAidSettings RightHearingAidSettings => m_hearingAidManager.RightHearingAid;

    public void SetPrescriptionType(TestId testId, FittingPrescriptionType type)
    {
        switch (testId)
        {
            case TestId.Reig:
                ReigFittingPrescriptionType = type;
                break;

            // These three test ids share one rule, so setting it for Rast also changes what Rear
            // and RearAuto read.
            case TestId.Rear:
            case TestId.Rast:
            case TestId.RearAuto:
                RearFittingPrescriptionType = type;
                break;

            case TestId.Hitg:
                CouplerFittingPrescriptionType = type;
                break;
        }
    }

    public FittingPrescriptionType GetPrescriptionType(TestId testId)
    {
        switch (testId)
        {
            case TestId.Reig:
                return ReigFittingPrescriptionType;

            case TestId.Rear:
            case TestId.Rast:
            case TestId.RearAuto:
                return RearFittingPrescriptionType;

            case TestId.Hitg:
                return CouplerFittingPrescriptionType;

            // Tests without a fitting rule read Undefined, and SetPrescriptionType silently
            // ignores them.
            default:
                return FittingPrescriptionType.Undefined;
        }
    }

    /// <summary>
    /// The resolver names the private method below that lists the rules offered for this
    /// measurement family.
    /// </summary>
    [AvailableValuesResolver(nameof(AvailableReigPrescriptions), true)]
    [Label("DefaultReigFittingRule_Desc")]
    public FittingPrescriptionType ReigFittingPrescriptionType
    {
        get { return m_reigFittingPrescriptionType; }
        set { SetProperty(value, ref m_reigFittingPrescriptionType, nameof(ReigFittingPrescriptionType)); }
    }

    [AvailableValuesResolver(nameof(AvailableRearPrescriptions), true)]
    [Label("DefaultRearFittingRule_Desc")]
    public FittingPrescriptionType RearFittingPrescriptionType
    {
        get { return m_rearFittingPrescriptionType; }
        set { SetProperty(value, ref m_rearFittingPrescriptionType, nameof(RearFittingPrescriptionType)); }
    }

    [AvailableValuesResolver(nameof(AvailableCouplerPrescriptions), true)]
    [Label("DefaultCouplerFittingRule_Desc")]
    public FittingPrescriptionType CouplerFittingPrescriptionType
    {
        get { return m_couplerFittingPrescriptionType; }
        set { SetProperty(value, ref m_couplerFittingPrescriptionType, nameof(CouplerFittingPrescriptionType)); }
    }

    #endregion

    #region methods

    private IList<FittingPrescriptionType> AvailableReigPrescriptions()
    {
        return FittingPrescriptionTypeExtensions.GetReigPrescriptionTypes();
    }

    private IList<FittingPrescriptionType> AvailableRearPrescriptions()
    {
        return FittingPrescriptionTypeExtensions.GetRearPrescriptionTypes();
    }

    private IList<FittingPrescriptionType> AvailableCouplerPrescriptions()
    {
        return FittingPrescriptionTypeExtensions.GetHitPrescriptionTypes();
    }

    /// <summary>
    /// Newtonsoft.Json calls ShouldSerialize methods by property name. A custom rule is therefore
    /// left out of the JSON, and loading keeps the constructor's default for that family.
    /// </summary>
    public bool ShouldSerializeReigFittingPrescriptionType() => !ReigFittingPrescriptionType.IsCustom();

    public bool ShouldSerializeRearFittingPrescriptionType() => !RearFittingPrescriptionType.IsCustom();

    public bool ShouldSerializeCouplerFittingPrescriptionType() => !CouplerFittingPrescriptionType.IsCustom();

    #endregion
}
