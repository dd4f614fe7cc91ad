/*
 * Enums for fitting options. FittingAge counts age in months, and most of the other enums here
 * hold Undefined at zero plus one named value.
 */
namespace Common.Config.TestSettings.Rem.Fitting.Enum;

/// <summary>
/// The client's age in months; 1 to 12 are the months of the first year.
/// </summary>
public enum FittingAge
{
    /// <summary>
    /// None is -1, below Undefined at 0, so neither value falls in an age band.
    /// </summary>
    None = -1,
    Undefined = 0,
    /// <summary>
    /// Each band's value is its last month: Months13To15 is 15, Months22To24 is 24.
    /// </summary>
    Months13To15 = 15,
    Months16To18 = 18,
    Months19To21 = 21,
    Months22To24 = 24,
    /// <summary>
    /// Whole years count as 12 months each: Years3 is 36, Years18 is 216, and Adult is 240, twenty
    /// years.
    /// </summary>
    Years3 = 36,
    Years4 = 48,
    Years5 = 60,
    Years6 = 72,
    Years7 = 84,
    Years8 = 96,
    Years9 = 108,
    Years10 = 120,
    Years11 = 132,
    Years12 = 144,
    Years13 = 156,
    Years14 = 168,
    Years15 = 180,
    Years16 = 192,
    Years17 = 204,
    Years18 = 216,
    Adult = 240
}

public enum ClientType
{
    Undefined,
    Adult,
    Pediatric
}

public enum HearingAidExperience
{
    Undefined,
    NewUser
}

public enum FittingLanguage
{
    Undefined,
    NonTonal
}

public enum FittingVerificationSignal
{
    Undefined,
    Speech
}

public enum FittingEnvironmentType
{
    Undefined,
    Quiet
}

public enum FittingTransducer
{
    Undefined,
    Tdh
}

public enum RecdType
{
    Undefined,
    HA2_Tip
}

public enum NalLimiting
{
    Undefined,
    WideBand
}

public enum NalReferencePosition
{
    Undefined,
    UnditurbedField
}

public enum NalCouplerTargetType
{
    Undefined,
    REIR
}
