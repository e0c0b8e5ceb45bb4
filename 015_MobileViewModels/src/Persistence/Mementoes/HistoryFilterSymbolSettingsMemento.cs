/*
 * Filter settings for one symbol's history: sort field, UTC date range, a period defaulting to
 * ThisWeek and a direction defaulting to Desc. It has the same fields and defaults as
 * CopyHistoryFilterSettingsMemento but is a separate, non-abstract type.
 */
using Mobile.Domain.Persistence;
using Mobile.Domain.Trade.History;
using System;

namespace Mobile.ViewModels.Persistence.Mementoes;

public class HistoryFilterSymbolSettingsMemento : IRootMemento
{
    public HistoryFilterSortByOptions SortBy { get; set; }

    public DateTime FromDateUtc { get; set; }

    public DateTime ToDateUtc { get; set; }

    /// <summary>
    /// Filter Period
    /// </summary>
    public HistoryFilterPeriod Period { get; set; } = HistoryFilterPeriod.ThisWeek;

    public HistoryFilterSortingType SortingType { get; set; } = HistoryFilterSortingType.Desc;
}
