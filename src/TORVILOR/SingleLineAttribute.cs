/*
 * Inspector attributes: SingleLineAttribute carries an optional tooltip, which stays null with the
 * parameterless constructor. SingleLineClampAttribute adds a minimum and a maximum as doubles.
 * Every value is set only in a constructor, since the setters are private.
 */
using UnityEngine;

namespace TORVILOR
{
    public class SingleLineAttribute : PropertyAttribute
    {
        public string Tooltip { get; private set; }

        public SingleLineAttribute(string tooltip)
        {
            Tooltip = tooltip;
        }

        public SingleLineAttribute()
        {
        }
    }

    public class SingleLineClampAttribute : SingleLineAttribute
    {
        public double MinValue { get; private set; }
        public double MaxValue { get; private set; }

        public SingleLineClampAttribute(string tooltip, double minValue, double maxValue) : base(tooltip)
        {
            MinValue = minValue;
            MaxValue = maxValue;
        }

        public SingleLineClampAttribute(double minValue, double maxValue)
            : base()
        {
            MinValue = minValue;
            MaxValue = maxValue;
        }
    }
}
