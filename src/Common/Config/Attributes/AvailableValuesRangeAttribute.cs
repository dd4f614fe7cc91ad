/*
 * Describes a numeric range of allowed values as a start, stop and step held in decimal. It also
 * records which numeric type the range was declared with, so Values can convert each step back to
 * int, double or decimal. GetValues returns that same sequence and ignores its settings argument
 * unless a subclass overrides it.
 */
using System;
using System.Collections.Generic;

namespace Common.Config.Attributes
{
    public class AvailableValuesRangeAttribute : Attribute
    {
        public AvailableValuesRangeAttribute()
        { }

        public AvailableValuesRangeAttribute(int start, int stop, int step)
        {
            Type = typeof(int);
            Min = start;
            Max = stop;
            Step = step;
        }

        public AvailableValuesRangeAttribute(double start, double stop, double step)
        {
            Type = typeof(double);
            // Each double is rounded into decimal, so a step such as 0.1 adds exactly during the
            // loop. A NaN or infinite argument makes these casts throw OverflowException.
            Min = (decimal)start;
            Max = (decimal)stop;
            Step = (decimal)step;
        }

        public AvailableValuesRangeAttribute(decimal start, decimal stop, decimal step)
        {
            Type = typeof(decimal);
            Min = start;
            Max = stop;
            Step = step;
        }

        public virtual IEnumerable<object> GetValues(object settings = null)
        {
            return Values;
        }

        public IEnumerable<object> Values
        {
            get
            {
                // The stop value is inclusive: a range of 1, 5, 2 yields 1, 3, 5. The sequence is
                // lazy and is rebuilt on every enumeration.
                for (var val = Min; val <= Max; val += Step)
                    yield return Convert.ChangeType(val, Type);
            }
        }

        public Type Type { get; }
        public decimal Min { get; }
        public decimal Max { get; }
        public decimal Step { get; }
    }
}
