/*
 * Converts between FittingAge values, month counts, birth dates and client types, treating each
 * FittingAge's underlying integer as an age in months.
 */
using System;

namespace Common.Config.TestSettings.Rem.Fitting.Enum;

public static class FittingAgeExstensions
{
    public static int ToMonths(this FittingAge fittingAge) => (int) fittingAge;

    public static FittingAge ToFittingAge(this DateTime birthDate)
    {
        // A default date, or a missing one in the nullable overload, is taken as an adult.
        if (birthDate == default)
        {
            return FittingAge.Adult;
        }

        // Counts calendar months between the birth month and now and ignores the day of month.
        // Example: someone born in November and checked in March of the next year gives 3 - 11 =
        // -8, plus 1 * 12 = 4 months.
        var months = DateTime.Now.Month - birthDate.Month;
        months += (DateTime.Now.Year - birthDate.Year) * 12;
        if (months <= 12)
        {
            // Up to 12 months the count itself becomes the enum value, raised to at least 1, so a
            // birth this month or a future date gives 1.
            return (FittingAge) Math.Max(months, 1);
        }

        // Past one year, ages fall into quarter-year bands up to 24 months and then into
        // whole-year bands by upper bound. For example, 25 to 36 months gives Years3 and 37 to 48
        // gives Years4. Anything over 216 months is Adult.
        if (months <= 15)
        {
            return FittingAge.Months13To15;
        }

        if (months <= 18)
        {
            return FittingAge.Months16To18;
        }

        if (months <= 21)
        {
            return FittingAge.Months19To21;
        }

        if (months <= 24)
        {
            return FittingAge.Months22To24;
        }

        if (months <= 36)
        {
            return FittingAge.Years3;
        }

        if (months <= 48)
        {
            return FittingAge.Years4;
        }

        if (months <= 60)
        {
            return FittingAge.Years5;
        }

        if (months <= 72)
        {
            return FittingAge.Years6;
        }

        if (months <= 84)
        {
            return FittingAge.Years7;
        }

        if (months <= 96)
        {
            return FittingAge.Years8;
        }

        if (months <= 108)
        {
            return FittingAge.Years9;
        }

        if (months <= 120)
        {
            return FittingAge.Years10;
        }

        if (months <= 132)
        {
            return FittingAge.Years11;
        }

        if (months <= 144)
        {
            return FittingAge.Years12;
        }

        if (months <= 156)
        {
            return FittingAge.Years13;
        }

        if (months <= 168)
        {
            return FittingAge.Years14;
        }

        if (months <= 180)
        {
            return FittingAge.Years15;
        }

        if (months <= 192)
        {
            return FittingAge.Years16;
        }

        if (months <= 204)
        {
            return FittingAge.Years17;
        }

        if (months <= 216)
        {
            return FittingAge.Years18;
        }

        return FittingAge.Adult;
    }

    public static FittingAge ToFittingAge(this DateTime? birthDate)
    {
        if (!birthDate.HasValue)
        {
            return FittingAge.Adult;
        }
        return ToFittingAge(birthDate.Value);
    }

    public static ClientType ToClientType(this FittingAge fittingAge)
    {
        // The comparison uses the enum's underlying month value, so only ages under 36 months
        // count as pediatric.
        if ((int) fittingAge < 36)
        {
            return ClientType.Pediatric;
        }

        return ClientType.Adult;
    }

    public static DateTime ToDateOfBirth(this FittingAge fittingAge)
    {
        // Subtracts the underlying month count from the current time.
        return DateTime.Now.AddMonths(-(int)fittingAge);
    }
}
