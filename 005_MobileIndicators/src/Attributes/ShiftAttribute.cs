using System;

namespace Mobile.Indicators.Attributes
{
    /// <summary>
    /// Marks the parameter that moves the drawn result by a number of bars. Nested indicators
    /// always get 0 for it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ShiftAttribute : Attribute
    {
    }
}
