/*
 * Keeps the trade history filters in one persisted memento and hands callers immutable copies of
 * them. Every read and write of the memento goes under one lock. The apply methods take the old
 * settings, store the new ones, raise the matching change events after the lock is released, then
 * start saving the whole memento. GetSettingsForRequest gathers every stored filter for a history
 * request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Persistence;
using Mobile.Domain.Trade.History;
using Mobile.ViewModels.Persistence.Mementoes;

namespace Mobile.Infrastructure.Trading.History;

/// <summary>
/// The trade history filters, kept in the history filter memento: one for the all-symbols tab and
/// one per symbol that the user set. A symbol with no stored filter gets the default one. Sorting
/// and period changes raise their events, sorting first, and the memento is then saved.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IHistoryFilterSettingsStorage))]
public sealed class HistoryFilterSettingsStorage : IHistoryFilterSettingsStorage
{
    private readonly HistoryFilterSettingsMemento _memento;
    private readonly IPersistenceService _persistenceService;
    private readonly object _lock = new();

    public HistoryFilterSettingsStorage(HistoryFilterSettingsMemento memento, IPersistenceService persistenceService)
    {
        _memento = memento;
        _persistenceService = persistenceService;
    }

    public IHistoryFilterSymbolSettings CurrentAllSymbolsSettings
    {
        get
        {
            lock (_lock)
            {
                return ToSettings(_memento.AllSymbolsSettings);
            }
        }
    }

    /// <summary>
    /// Takes its copy under the lock and checks it after the lock is released.
    /// </summary>
    public bool IsAllSymbolsSettingsDefault => CurrentAllSymbolsSettings.IsDefault();

    public event Action<string> SortingChangedForSymbol;
    public event Action SortingChangedForAll;
    public event Action<string> PeriodChangedForSymbol;
    public event Action PeriodChangedForAll;

    public IHistoryFilterSymbolSettings GetCurrentSettingsForSymbol(string symbolName)
    {
        lock (_lock)
        {
            // A symbol without an entry gets a fresh memento that is not stored, so reading never
            // adds to the dictionary.
            return ToSettings(_memento.SymbolSettings.GetValueOrDefault(symbolName) ?? new HistoryFilterSymbolSettingsMemento());
        }
    }

    public bool GetIsSettingsDefaultForSymbol(string symbolName) => GetCurrentSettingsForSymbol(symbolName).IsDefault();

    public void ApplySettings(IHistoryFilterSymbolSettings settings, string symbolName)
    {
        // Read before the write so that the change checks below compare against the settings
        // stored until now.
        var old = GetCurrentSettingsForSymbol(symbolName);
        lock (_lock)
        {
            _memento.SymbolSettings[symbolName] = ToMemento(settings);
        }

        // Events are raised after the lock is released, so a handler that reads this storage sees
        // the new settings.
        if (!old.HasEqualSorting(settings))
        {
            SortingChangedForSymbol?.Invoke(symbolName);
        }

        if (!old.HasEqualPeriod(settings))
        {
            PeriodChangedForSymbol?.Invoke(symbolName);
        }

        // The save task is not awaited, so this returns before the memento is written.
        _persistenceService.SaveMementoAsync<HistoryFilterSettingsMemento>();
    }

    public void ApplyAllSymbolsSettings(IHistoryFilterSymbolSettings settings)
    {
        var old = CurrentAllSymbolsSettings;
        lock (_lock)
        {
            _memento.AllSymbolsSettings = ToMemento(settings);
        }

        if (!old.HasEqualSorting(settings))
        {
            SortingChangedForAll.Raise();
        }

        if (!old.HasEqualPeriod(settings))
        {
            PeriodChangedForAll.Raise();
        }

        _persistenceService.SaveMementoAsync<HistoryFilterSettingsMemento>();
    }

    /// <summary>
    /// The all-symbols filter and every stored symbol filter: the history to load must cover each.
    /// </summary>
    public IEnumerable<IHistoryFilterSymbolSettings> GetSettingsForRequest()
    {
        lock (_lock)
        {
            // Prepend puts the all-symbols filter first, and ToArray builds the result inside the
            // lock, so callers enumerate a snapshot. With two symbol filters stored, three
            // settings come back, all-symbols first.
            return _memento.SymbolSettings.Values.Select(ToSettings).Prepend(ToSettings(_memento.AllSymbolsSettings)).ToArray();
        }
    }

    /// <summary>
    /// Copies the memento's values into an immutable object, so nothing a caller does with it
    /// reaches the memento.
    /// </summary>
    private static IHistoryFilterSymbolSettings ToSettings(HistoryFilterSymbolSettingsMemento memento) =>
        new ImmutableHistoryFilterSymbolSettings(memento.Period, memento.SortBy, memento.SortingType, memento.FromDateUtc, memento.ToDateUtc);

    /// <summary>
    /// Builds a new memento each time, so the stored entry never shares the caller's settings
    /// object.
    /// </summary>
    private static HistoryFilterSymbolSettingsMemento ToMemento(IHistoryFilterSymbolSettings settings) => new()
    {
        Period = settings.Period,
        SortBy = settings.SortBy,
        SortingType = settings.SortingType,
        FromDateUtc = settings.FromDateUtc,
        ToDateUtc = settings.ToDateUtc,
    };
}
