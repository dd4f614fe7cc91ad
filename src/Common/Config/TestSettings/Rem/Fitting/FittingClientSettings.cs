/*
 * Holds a fitting's client details as change-notifying properties, with attributes that carry
 * label keys, groups and allowed or excluded enum values. Age and date of birth are linked. A
 * stored date of birth sets FittingAge. Without a stored date, the date is derived from
 * FittingAge.
 */
using Newtonsoft.Json;
using System;

using Common.Config.Attributes;
using Common.Config.TestSettings.Rem.Fitting.Enum;
using Common.Interfaces.Enums;

namespace Common.Config.TestSettings.Rem.Fitting
{
  public class FittingClientSettings : Settings
  {
    [Group("Client_Group")]
    [View(ViewType.ComboBox)]
    [ExcludedValues(FittingAge.None, FittingAge.Undefined)]
    [Label("Age_Desc")]
    public FittingAge FittingAge
    {
      get => m_fittingAge;
      set => SetProperty(value, ref m_fittingAge);
    }

    /// <summary>
    /// DateOfBirth is marked JsonIgnore, so Json.NET does not write it. After a reload the field is
    /// null, and the getter falls back to a date derived from the saved FittingAge.
    /// </summary>
    [DoNotShow]
    [JsonIgnore]
    public DateTime DateOfBirth
    {
      get
      {
        // Null and default(DateTime) both count as "no date", and either one yields a date
        // computed from the current age band. A stored date takes precedence over FittingAge, and
        // setting FittingAge alone leaves the stored date unchanged.
        if (m_dateOfBirth == null || m_dateOfBirth == default(DateTime))
        {
          return m_fittingAge.ToDateOfBirth();
        }

        return m_dateOfBirth.Value;
      }
      set
      {
        // The age is re-derived only when SetProperty reports a change. The assignment goes
        // through the FittingAge property rather than its field, so that property's own
        // SetProperty runs as well.
        if (SetProperty(value, ref m_dateOfBirth))
        {
          FittingAge = m_dateOfBirth?.ToFittingAge() ?? FittingAge.Undefined;
        }
      }
    }

    [Label("Gender_Desc")]
    [Group("Client_Group")]
    [AvailableValuesList(Gender.Female, Gender.Male, Gender.Other)]
    public Gender Gender
    {
      get => m_gender;
      set => SetProperty(value, ref m_gender);
    }
    private Gender m_gender;

    [Label("ClientType_Desc")]
    [ExcludedValues(ClientType.Undefined)]
    [Group("Client_Group")]
    public ClientType ClientType
    {
      get => m_clientType;
      set => SetProperty(value, ref m_clientType);
    }
    [Label("HearingAidExperience_Desc")]
    [ExcludedValues(HearingAidExperience.Undefined)]
    [Group("Client")]
    public HearingAidExperience HearingAidExperience
    {
      get => m_hearingAidExperience;
      set => SetProperty(value, ref m_hearingAidExperience);
    }
    [Label("Language_Desc")]
    [ExcludedValues(FittingLanguage.Undefined)]
    [Group("Client")]
    public FittingLanguage LanguageType
    {
      get => m_fittingLanguage;
      set => SetProperty(value, ref m_fittingLanguage);
    }

    /// <summary>
    /// A new instance starts as an adult client who is a new hearing aid user with a non-tonal
    /// language. Gender has no initializer, so it starts at its enum's default value.
    /// </summary>
    private FittingAge m_fittingAge = FittingAge.Adult;
    private ClientType m_clientType = ClientType.Adult;
    private HearingAidExperience m_hearingAidExperience = HearingAidExperience.NewUser;
    private FittingLanguage m_fittingLanguage = FittingLanguage.NonTonal;
    private DateTime? m_dateOfBirth;
  }
}
