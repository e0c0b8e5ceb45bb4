/*
 * Exposes the copy-history filter settings held in a persisted memento, filling in dates from the
 * local clock, and writes new settings back. The getters read the memento on every access.
 * ApplyFilterSettings compares the effective values before and after writing to decide which
 * change events to raise, then asks the persistence service to save.
 */
using System;
using Core.Tools.Extensions;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.Persistence;
using Mobile.Domain.Time;
using Mobile.Domain.Trade.History;
using Mobile.ViewModels.Persistence.Mementoes;

namespace Mobile.Infrastructure.Copy.StrategyProviders;

public abstract class CopyHistoryFilterSettingsStorage : ICopyHistoryFilterSettingsStorage
{
    private readonly CopyHistoryFilterSettingsMemento _copyHistoryFilterSettingsMemento;
    private readonly ILocalTimeService _localTimeService;
    private readonly IPersistenceService _persistenceService;

    protected CopyHistoryFilterSettingsStorage(
        CopyHistoryFilterSettingsMemento copyHistoryFilterSettingsMemento,
        IPersistenceService persistenceService,
        ILocalTimeService localTimeService)
    {
        _copyHistoryFilterSettingsMemento = copyHistoryFilterSettingsMemento;
        _persistenceService = persistenceService;
        _localTimeService = localTimeService;
    }

    /// <summary>
    /// Only the period, sort field and direction count here; the from and to dates are ignored.
    /// </summary>
    public bool IsDefault => Period == HistoryFilterPeriod.Today &&
                             SortBy == HistoryFilterSortByOptions.CloseTime &&
                             SortingType == HistoryFilterSortingType.ByDescending;

    public HistoryFilterPeriod Period => _copyHistoryFilterSettingsMemento.Period;

    public HistoryFilterSortByOptions SortBy => _copyHistoryFilterSettingsMemento.SortBy;

    public HistoryFilterSortingType SortingType => _copyHistoryFilterSettingsMemento.SortingType;

    /// <summary>
    /// An unset (default) stored start date reads as the current local UTC time.
    /// </summary>
    public DateTime FromDateUtc => _copyHistoryFilterSettingsMemento.FromDateUtc == default
        ? _localTimeService.LocalUtcNow
        : _copyHistoryFilterSettingsMemento.FromDateUtc;

    /// <summary>
    /// The end date is clamped to now: an unset or future value returns LocalUtcNow, so a stored
    /// value one day ahead reads as the current time.
    /// </summary>
    public DateTime ToDateUtc =>
        _copyHistoryFilterSettingsMemento.ToDateUtc == default ||
        _copyHistoryFilterSettingsMemento.ToDateUtc > _localTimeService.LocalUtcNow
            ? _localTimeService.LocalUtcNow
            : _copyHistoryFilterSettingsMemento.ToDateUtc;

    public event Action? SortingChanged;
    public event Action? PeriodChanged;

    public void ApplyFilterSettings(
        HistoryFilterPeriod period,
        HistoryFilterSortByOptions sortBy,
        HistoryFilterSortingType sortingType,
        DateTime fromDateUtc,
        DateTime toDateUtc)
    {
        // The old values are read through the getters, so the comparisons below use the effective,
        // clamped dates rather than the raw memento fields.
        var oldSortBy = SortBy;
        var oldSortingType = SortingType;
        var oldPeriod = Period;
        var oldFromDate = FromDateUtc;
        var oldToDate = ToDateUtc;

        _copyHistoryFilterSettingsMemento.SortBy = sortBy;
        _copyHistoryFilterSettingsMemento.SortingType = sortingType;
        _copyHistoryFilterSettingsMemento.Period = period;
        _copyHistoryFilterSettingsMemento.FromDateUtc = fromDateUtc;
        _copyHistoryFilterSettingsMemento.ToDateUtc = toDateUtc;

        // Sorting and period changes are reported independently, so one call may raise both
        // events, either one, or neither.
        if (oldSortBy != SortBy || oldSortingType != SortingType)
        {
            SortingChanged.Raise();
        }

        if (oldPeriod != Period || oldFromDate != FromDateUtc || oldToDate != ToDateUtc)
        {
            PeriodChanged.Raise();
        }

        // The save is requested after the events whether or not anything changed, and the returned
        // task is not awaited.
        _persistenceService.SaveAsync(nameof(ApplyFilterSettings));
    }
}
