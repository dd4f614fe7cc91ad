/*
 * Finds the allowed values of a named property on a settings object by reflection, then removes
 * any values listed by an ExcludedValuesAttribute on that property.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Common.Config.Attributes;

namespace Common.Config.Helpers
{
    public static class SettingsHelper
    {
        /// <summary>
        /// A list attribute takes precedence over a range attribute, and a range attribute over the
        /// members of an enum property type. Any other property gives null.
        /// </summary>
        public static IEnumerable<object> AvailableValues(object obj, string name)
        {
            IEnumerable<object> result = null;

            if (obj == null)
                return result;

            // A null object, or no public property with that name, returns null.
            var prop = obj.GetType().GetProperty(name);

            if (prop == null)
                return result;

            if (prop.IsDefined(typeof(AvailableValuesListAttribute), true))
            {
                // If several such attributes are found, the first one reflection returns is used.
                var availableValues = (AvailableValuesListAttribute)prop.GetCustomAttributes(typeof(AvailableValuesListAttribute), true).First();
                result = availableValues?.GetValues(obj);
            }
            else if (prop.IsDefined(typeof(AvailableValuesRangeAttribute), true))
            {
                var availableValues = (AvailableValuesRangeAttribute)prop.GetCustomAttributes(typeof(AvailableValuesRangeAttribute), true).First();
                result = availableValues?.GetValues(obj);
            }
            else
            {
                if (prop.PropertyType.IsEnum)
                    result = System.Enum.GetValues(prop.PropertyType).Cast<object>();
            }
            // Values excluded for this settings object are filtered out lazily. A null exclusion
            // list leaves the result unchanged.
            if (prop.IsDefined(typeof(ExcludedValuesAttribute), true))
            {
                var excludedValues = prop.GetCustomAttribute<ExcludedValuesAttribute>().GetValues(obj);
                if (excludedValues != null)
                    return result.Where(v => !excludedValues.Contains(v));
            }
            
            return result;
        }
    }
}
