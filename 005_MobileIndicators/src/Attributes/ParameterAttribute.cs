using System;

namespace Mobile.Indicators.Attributes
{
    /// <summary>
    /// Marks an indicator input. The name is what the user sees; DefaultValue, MinValue, MaxValue
    /// and Step describe the values offered.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ParameterAttribute : Attribute
    {
        public ParameterAttribute()
        {
        }

        public ParameterAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public object DefaultValue { get; set; }

        public double MinValue { get; set; } = double.MinValue;

        public double MaxValue { get; set; } = double.MaxValue;

        public double Step { get; set; } = 1;
    }
}
