using System;

namespace Mobile.Indicators.Attributes
{
    /// <summary>
    /// Marks a DataSeries property that the indicator writes its results to; the name labels the
    /// line drawn from it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class OutputAttribute : Attribute
    {
        public OutputAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
