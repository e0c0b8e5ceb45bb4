/*
 * Decides whether a closed deal falls inside the history period stored for the current symbol, and
 * raises Changed when the symbol, that symbol's period, or the date-range service's readiness or
 * recalculation changes. The constructor subscribes to four events and Dispose removes all four,
 * so Dispose must be called to release the filter.
 */
using System;
using Core.Tools.Extensions;
using Mobile.Domain.Context;
using Mobile.Domain.Deals;
using Mobile.Domain.Trade.History;

namespace Mobile.ViewModels.Apps.TradeApp.History;

public class SymbolHistoryFilterForTotal :
    ISymbolHistoryFilter
{
    private readonly IHistoryFilterDateRangeService _historyFilterDateRangeService;
    private readonly IHistoryFilterSettingsStorage _historyFilterSettingsStorage;
    /// <summary>
    /// Protected so derived filters can compare deals against the current symbol.
    /// </summary>
    protected readonly ISymbolContext SymbolContext;

    public SymbolHistoryFilterForTotal(
        ISymbolContext symbolContext,
        IHistoryFilterSettingsStorage historyFilterSettingsStorage,
        IHistoryFilterDateRangeService historyFilterDateRangeService)
    {
        SymbolContext = symbolContext;
        SymbolContext.ValueChanged += RaiseChanged;
        _historyFilterSettingsStorage = historyFilterSettingsStorage;
        _historyFilterDateRangeService = historyFilterDateRangeService;

        _historyFilterSettingsStorage.PeriodChangedForSymbol += OnSortingChangedForSymbol;
        _historyFilterDateRangeService.IsReadyChanged += RaiseChanged;
        _historyFilterDateRangeService.RecalculationRequired += RaiseChanged;
    }

    public virtual bool MatchesTheFilter(IClosingLightDeal item)
    {
        // Until the date-range service is ready, every deal is rejected.
        if (!_historyFilterDateRangeService.IsReady)
        {
            return false;
        }

        // Settings are looked up by the current symbol name on each call rather than cached.
        var current = _historyFilterSettingsStorage.GetCurrentSettingsForSymbol(SymbolContext.Value.Name);
        return _historyFilterDateRangeService.IsWithinRange(current, item.ExecutionTimeUtc);
    }

    public event Action? Changed;

    private void OnSortingChangedForSymbol(string symbolName)
    {
        // Period changes for other symbols are ignored.
        if (symbolName == SymbolContext.Value.Name)
        {
            RaiseChanged();
        }
    }

    private void RaiseChanged()
    {
        Changed.Raise();
    }

    public void Dispose()
    {
        _historyFilterSettingsStorage.PeriodChangedForSymbol -= OnSortingChangedForSymbol;
        SymbolContext.ValueChanged -= RaiseChanged;
        _historyFilterDateRangeService.IsReadyChanged -= RaiseChanged;
        _historyFilterDateRangeService.RecalculationRequired -= RaiseChanged;
    }
}
