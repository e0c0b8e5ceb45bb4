/*
 * Helpers for comparing and logging history filter settings, plus an immutable record
 * implementation that gets value equality from being a record.
 */
using System;

namespace Mobile.Domain.Trade.History;

public static class HistoryFilterSymbolSettingsExtensions
{
    public static bool IsDefault(this IHistoryFilterSymbolSettings settings)
    {
        // The default filter is the current week, sorted by closing time, newest first. Dates are
        // ignored, and a null settings object is not default.
        return settings is
        {
            Period: HistoryFilterPeriod.CurrentWeek,
            SortBy: HistoryFilterSortByOptions.ClosingTime,
            SortingType: HistoryFilterSortingType.Descending,
        };
    }

    public static string FormatForLog(this IHistoryFilterSymbolSettings self)
    {
        if (self.Period != HistoryFilterPeriod.CustomRange)
        {
            return $"period:`{self.Period}`";
        }

        // Dates are logged only for a custom range, the one period that uses them.
        return $"period:`{self.Period}`, from:`{self.FromDateUtc}`, to:`{self.ToDateUtc}`";
    }

    public static bool HasEqualPeriod(this IHistoryFilterSymbolSettings self, IHistoryFilterSymbolSettings other)
    {
        // Dates are compared even when the period is not CustomRange, so two equal periods with
        // different stored dates count as different.
        return self.Period == other.Period
               && self.FromDateUtc == other.FromDateUtc
               && self.ToDateUtc == other.ToDateUtc;
    }

    public static bool HasEqualSorting(this IHistoryFilterSymbolSettings self, IHistoryFilterSymbolSettings other)
    {
        return self.SortBy == other.SortBy
               && self.SortingType == other.SortingType;
    }
}

public record ImmutableHistoryFilterSymbolSettings(HistoryFilterPeriod Period, HistoryFilterSortByOptions SortBy, HistoryFilterSortingType SortingType, DateTime FromDateUtc, DateTime ToDateUtc) : IHistoryFilterSymbolSettings;
