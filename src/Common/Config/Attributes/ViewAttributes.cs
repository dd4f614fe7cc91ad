/*
 * Declares attributes that carry display metadata for settings properties. They hold a view kind
 * with an optional slider range, step and ticks, a label, a group name, excluded and required
 * values, and a visibility binding path. Apart from ExcludedValuesAttribute, each only stores its
 * constructor arguments in read-only properties. The ViewAttribute constructors chain down to the
 * one taking doubles, which fills Min, Max, Step and TickFrequency. ExcludedValuesAttribute
 * returns either its fixed list or, by reflection, the current value of a named property of the
 * settings object passed in.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Common.Config.Attributes
{
    public enum ViewType
    {
        ComboBox,
        DateTime,
        IntList,
        ListCheckbox,
        ListRadioButton,
        ResetButton,
        Slider
    }

    public class ViewAttribute : Attribute
    {
        /// <summary>
        /// Sets only the view kind; Min, Max, Step and TickFrequency stay null.
        /// </summary>
        public ViewAttribute(ViewType viewType)
        {
            ViewType = viewType;
        }

        /// <summary>
        /// Uses step as the tick spacing too: (Slider, 0, 100, 5) gives Min 0, Max 100, Step 5,
        /// TickFrequency 5.
        /// </summary>
        public ViewAttribute(ViewType viewType, int min, int max, int step = 1, bool snapToTick = false) :
            this(viewType, min, max, step, step, snapToTick)
        { }

        /// <summary>
        /// The cast of min to double makes this call bind to the double constructor; with all ints
        /// it would bind to the int constructor above. TickFrequency is then overwritten with the
        /// given value.
        /// </summary>
        public ViewAttribute(ViewType viewType, int min, int max, int step, int tickFrequency, bool snapToTick) :
            this(viewType, (double)min, max, step, snapToTick)
        {
            TickFrequency = tickFrequency;
        }

        /// <summary>
        /// Step is fixed at 1.0, and so is the tick spacing.
        /// </summary>
        public ViewAttribute(ViewType viewType, double min, double max, bool snapToTick) :
            this(viewType, min, max, 1.0, snapToTick)
        { }

        public ViewAttribute(ViewType viewType, double min, double max, double step, bool snapToTick)
        {
            ViewType = viewType;
            Min = min;
            Max = max;
            Step = step;
            TickFrequency = step;
            SnapToTick = snapToTick;
        }

        public ViewType ViewType { get; }
        public double? Min { get; }
        public double? Max { get; }
        public double? Step { get; }
        public double? TickFrequency { get; }

        /// <summary>
        /// Gets if a slider only takes values on its ticks
        /// </summary>
        public bool SnapToTick { get; }
    }

    public class LabelAttribute : Attribute
    {
        public LabelAttribute(string label)
        {
            Label = label;
        }

        public string Label { get; }
    }

    public class GroupAttribute : Attribute
    {
        public GroupAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public class ExcludedValuesAttribute : Attribute
    {
        private readonly string m_propName;
        private readonly object[] m_values;

        /// <summary>
        /// The values to exclude are read from the property <paramref name="propertyName"/> of the settings.
        /// </summary>
        public ExcludedValuesAttribute(string propertyName)
        {
            m_propName = propertyName;
        }

        /// <summary>
        /// A single string argument binds to the string constructor instead, so it is read as a
        /// property name, not as one excluded value.
        /// </summary>
        public ExcludedValuesAttribute(params object[] values)
        {
            m_values = values;
        }

        /// <summary>
        /// Fixed values come back as the same array. Otherwise the named public property is read
        /// from settings and copied into a list; null settings, a missing property or a
        /// non-enumerable value give null.
        /// </summary>
        public IEnumerable<object> GetValues(object settings)
        {
            if (m_propName == null)
                return m_values;

            var values = settings?.GetType().GetProperty(m_propName)?.GetValue(settings) as IEnumerable;
            return values?.Cast<object>().ToList();
        }
    }

    public class RequiredValuesAttribute : Attribute
    {
        public RequiredValuesAttribute(params object[] values)
        {
            Values = new List<object>(values);
        }

        public IEnumerable<object> Values { get; }
    }

    public class VisibilityBindingAttribute : Attribute
    {
        public VisibilityBindingAttribute(string path, bool inversed = false)
        {
            Path = path;
            Inversed = inversed;
        }

        public string Path { get; }
        public bool Inversed { get; }
    }
}
