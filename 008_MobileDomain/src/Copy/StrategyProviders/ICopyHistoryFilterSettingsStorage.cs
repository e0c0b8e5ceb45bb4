/*
 * Stores the copy history filter: a period with explicit UTC bounds, a sort field and direction,
 * and an IsDefault flag. All five values change together through ApplyFilterSettings. Separate
 * SortingChanged and PeriodChanged events let listeners tell a re-sort apart from a new date
 * range.
 */
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Trade.History;
using System;

namespace Mobile.Domain.Copy.StrategyProviders
{
    public interface ICopyHistoryFilterSettingsStorage
    {
        HistoryFilterPeriod Period { get; }
        HistoryFilterSortByOptions SortBy { get; }
        HistoryFilterSortingType SortingType { get; }
        DateTime FromDateUtc { get; }
        DateTime ToDateUtc { get; }
        bool IsDefault { get; }
        void ApplyFilterSettings(HistoryFilterPeriod period, 
                                 HistoryFilterSortByOptions sortBy, 
                                 HistoryFilterSortingType sortingType,
                                 DateTime fromDateUtc, 
                                 DateTime toDateUtc);
        event Action SortingChanged;
        event Action PeriodChanged;
    }
}
