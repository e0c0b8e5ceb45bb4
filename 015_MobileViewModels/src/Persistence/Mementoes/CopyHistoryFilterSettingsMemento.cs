/*
 * Abstract base for copy-history filter settings: sort field, UTC date range, period and sort
 * direction. A new instance defaults to ThisWeek and Desc, while SortBy and both dates keep their
 * type defaults.
 */
using Mobile.Domain.Persistence;
using Mobile.Domain.Trade.History;
using System;

namespace Mobile.ViewModels.Persistence.Mementoes;

public abstract class CopyHistoryFilterSettingsMemento : IRootMemento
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
