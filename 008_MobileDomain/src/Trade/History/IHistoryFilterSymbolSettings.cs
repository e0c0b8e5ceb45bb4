/*
 * One history filter: period, sort column, sort direction and from and to dates in UTC.
 */
using System;

namespace Mobile.Domain.Trade.History;

public interface IHistoryFilterSymbolSettings
{
    HistoryFilterPeriod Period { get; }

    HistoryFilterSortByOptions SortBy { get; }

    HistoryFilterSortingType SortingType { get; }

    DateTime FromDateUtc { get; }

    DateTime ToDateUtc { get; }
}
