using System;

namespace Mobile.Indicators.Attributes
{
    /// <summary>
    /// Describes an indicator for the list users pick from: its name, short name, the group it is
    /// listed under and whether it is drawn over the prices (overlay) or in a panel of its own.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class IndicatorAttribute : Attribute
    {
        public IndicatorAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public string ShortName { get; set; }

        public bool IsOverlay { get; set; }

        public bool IsPercentage { get; set; }

        public IndicatorGroupType Group { get; set; } = IndicatorGroupType.Other;
    }
}
