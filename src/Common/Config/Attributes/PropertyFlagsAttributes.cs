/*
 * Declares attributes that put metadata on setting properties, to be read through reflection:
 * allowed values, defaults, access level, flags, layout sizes, ordering, formats and visibility
 * rules. Most of them only keep their constructor arguments in read-only properties.
 * SettingFlagsAttribute, AvailableValuesListAttribute and DoNotShowAttribute add a little logic of
 * their own. AvailableValuesListAttribute is one of the attribute types
 * SettingsHelper.AvailableValues looks for. Its virtual GetValues receives the settings object, so
 * a subclass can vary the list with other settings.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Common.Interfaces.Enums;
using Common.Interfaces.Setup;

namespace Common.Config.Attributes
{
    /// <summary>
    /// Either bound may be null; the parameterless form leaves both null. The fields are protected
    /// so subclasses can read them.
    /// </summary>
    public class DateTimeValuesAttribute : Attribute
    {
        protected readonly DateTime? m_min;
        protected readonly DateTime? m_max;

        public DateTimeValuesAttribute() { }

        public DateTimeValuesAttribute(DateTime? min, DateTime? max)
        {
            m_min = min;
            m_max = max;
        }

        public DateTime? Min => m_min;
        public DateTime? Max => m_max;
    }

    public class SettingFlagsAttribute : Attribute
    {
        public SettingFlags Flags;
        public ModuleId ModuleId;

        /// <summary>
        /// This form leaves ModuleId at its default value and keeps the flags exactly as given.
        /// </summary>
        public SettingFlagsAttribute(SettingFlags flags)
        {
            Flags = flags;
        }

        /// <summary>
        /// Any module other than ModuleId.All adds the ModuleSetting flag to the given flags. For
        /// example, a specific module with SettingFlags.None ends up with ModuleSetting, while
        /// ModuleId.All with None stays None.
        /// </summary>
        public SettingFlagsAttribute(ModuleId moduleId, SettingFlags flags = SettingFlags.None)
        {
            ModuleId = moduleId;
            Flags = flags;
            if (moduleId != ModuleId.All)
                Flags |= SettingFlags.ModuleSetting;
        }
    }

    public class AccessLevelAttribute : Attribute
    {
        private readonly AccessLevel m_level;
        private readonly bool m_forced;

        public AccessLevelAttribute(AccessLevel level, bool forced = false)
        {
            m_level = level;
            m_forced = forced;
        }

        /// <summary>
        /// The number is cast straight to AccessLevel, and enum casts do not check their input, so
        /// a number with no matching member is kept as it is.
        /// </summary>
        public AccessLevelAttribute(int level, bool forced = false) :
            this((AccessLevel)level, forced)
        { }

        public AccessLevel Level => m_level;

        /// <summary>
        /// Gets if setting's level is forced
        /// </summary>
        public bool Forced => m_forced;
    }

    /// <summary>
    /// Names another property by string only; nothing here checks that such a property exists.
    /// </summary>
    public class AvailableValuesPropertyAttribute : Attribute
    {
        public AvailableValuesPropertyAttribute(string propertyName)
        {
            PropertyName = propertyName;
        }

        public string PropertyName { get; }
    }

    public class AvailableValueNamesAttribute : Attribute
    {
        public AvailableValueNamesAttribute(params string[] values)
        {
            // Copies the params array into a new list, so later changes to an array passed in
            // explicitly do not show through. An explicit null array throws ArgumentNullException.
            Values = new List<string>(values);
        }

        public IEnumerable<string> Values { get; }
    }

    public class AvailableValuesListAttribute : Attribute, IAvailableValues
    {
        protected IEnumerable<object> m_values;

        /// <summary>
        /// Leaves m_values null, so GetValues and Values return null unless a subclass fills it.
        /// </summary>
        public AvailableValuesListAttribute()
        { }

        public AvailableValuesListAttribute(params object[] values)
        {
            m_values = new List<object>(values);
        }

        /// <summary>
        /// Keeps the caller's list itself rather than a copy, so later changes to that list appear
        /// in Values.
        /// </summary>
        public AvailableValuesListAttribute(IList<object> objects)
        {
            m_values = objects;
        }

        /// <summary>
        /// The settings argument is ignored here; an override can use it to build the list from
        /// other settings.
        /// </summary>
        public virtual IEnumerable<object> GetValues(object settings = null)
        {
            return m_values;
        }

        public IEnumerable<object> Values => m_values;
    }

    public class DefaultAttribute : Attribute
    {
        public DefaultAttribute(object value)
        {
            Value = value;
        }

        public object Value { get; }
    }

    internal class DefaultUserLevel : Attribute
    {
        public DefaultUserLevel(int userLevel)
        {
            UserLevel = userLevel;
        }

        public int UserLevel { get; }
    }

    public class TargetAttribute : Attribute
    {
        public TargetAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public class EnabledBindingAttribute : Attribute
    {
        public EnabledBindingAttribute(string path, bool inversed = false)
        {
            Path = path;
            Inversed = inversed;
        }

        public string Path { get; }
        public bool Inversed { get; }
    }

    public class FormatAttribute : Attribute
    {
        public FormatAttribute(string format)
        {
            Format = format;
        }

        public string Format { get; }
    }


    public class IndexAttribute : Attribute
    {
        public IndexAttribute(int index)
        {
            Index = index;
        }

        public int Index { get; }
    }

    public class MinWidthAttribute : Attribute
    {
        public MinWidthAttribute(int minWidth)
        {
            MinWidth = minWidth;
        }

        public int MinWidth { get; }
    }

    public class MinHeightAttribute : Attribute
    {
        public MinHeightAttribute(int minHeight)
        {
            MinHeight = minHeight;
        }

        public int MinHeight { get; }
    }

    public class UserSpecificAttribute : Attribute
    {
        public UserSpecificAttribute()
        { }
    }

    public class DoNotShowAttribute : Attribute
    {
        private readonly string m_propName;
        private readonly bool m_condition;

        public DoNotShowAttribute()
        { }
        public DoNotShowAttribute(string propertyName, bool condition = true)
        {
            m_propName = propertyName;
            m_condition = condition;
        }

        /// <summary>
        /// Returns true, meaning hide, when there is no settings object or no property name, which
        /// is always the case for the parameterless form. Otherwise it reads the named property,
        /// and a missing property counts as false. With condition true the property is hidden when
        /// the named bool is true; with condition false it is hidden when that bool is false.
        /// </summary>
        public bool DoNotShow(object settings)
        {
            if (settings == null || string.IsNullOrEmpty(m_propName))
                return true;

            var prop = settings.GetType().GetProperty(m_propName);
            // The unboxing assumes the named property returns bool; any other value type makes it
            // throw InvalidCastException.
            bool value = prop != null && (bool)prop.GetValue(settings);
            return value == m_condition;
        }
    }
}
