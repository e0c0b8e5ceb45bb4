/*
 * Maps each history filter period to the localized name the history filter shows, using one switch
 * over the enum. The names come from the localized string resources, so the text follows the app's
 * language.
 */
using System;
using Mobile.Domain.Trade.History;
using Mobile.LocalizedStrings;

namespace Mobile.ViewModels.Extensions
{
    public static class HistoryFilterPeriodExtensions
    {
        /// <summary>
        /// The name of a history period as the filter shows it. Unknown values throw, so a new
        /// period needs a name here.
        /// </summary>
        public static string ToDisplayName(this HistoryFilterPeriod period)
        {
            // CustomRange gives only the plain Custom label, without the chosen dates. The thrown
            // exception carries the unmatched value as its ActualValue, so a log shows which
            // period has no name.
            return period switch
            {
                HistoryFilterPeriod.Today => MobileStrings.Today,
                HistoryFilterPeriod.Yesterday => MobileStrings.Yesterday,
                HistoryFilterPeriod.CurrentWeek => MobileStrings.ThisWeek,
                HistoryFilterPeriod.CurrentMonth => MobileStrings.ThisMonth,
                HistoryFilterPeriod.PreviousMonth => MobileStrings.PreviousMonth,
                HistoryFilterPeriod.Last3Months => MobileStrings.ThreeMonths,
                HistoryFilterPeriod.Last6Months => MobileStrings.SixMonths,
                HistoryFilterPeriod.LastYear => MobileStrings.OneYear,
                HistoryFilterPeriod.AllHistory => MobileStrings.AllHistory,
                HistoryFilterPeriod.CustomRange => MobileStrings.Custom,
                _ => throw new ArgumentOutOfRangeException(nameof(period), period, null),
            };
        }
    }
}
