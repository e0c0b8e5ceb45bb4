using System;
using Mobile.Indicators.Attributes;
using Mobile.LocalizedStrings;

namespace Mobile.ViewModels.Extensions
{
    /// <summary>
    /// The name a group of indicators is listed under.
    /// </summary>
    public static class IndicatorGroupTypeExtensions
    {
        public static string ToDisplayName(this IndicatorGroupType indicatorGroupType) =>
            indicatorGroupType switch
            {
                IndicatorGroupType.Trend => MobileStrings.Trend,
                IndicatorGroupType.Oscillators => MobileStrings.Oscillators,
                IndicatorGroupType.Volatility => MobileStrings.Volatility,
                IndicatorGroupType.Volume => MobileStrings.Volume,
                IndicatorGroupType.Other => MobileStrings.Other,
                // Never listed, so it has no localized name.
                IndicatorGroupType.Invisible => nameof(IndicatorGroupType.Invisible),
                _ => throw new ArgumentOutOfRangeException(nameof(indicatorGroupType), indicatorGroupType, null)
            };
    }
}
