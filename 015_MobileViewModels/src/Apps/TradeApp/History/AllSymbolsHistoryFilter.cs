/*
 * Decides whether a closing deal falls inside the period chosen for all symbols, and forwards
 * period changes and date range service changes as one Changed event. The constructor subscribes
 * to both services and Dispose removes the same three handlers, so Dispose must run to detach this
 * filter from them.
 */
using Core.Tools.Extensions;
using Mobile.Domain.Deals;
using Mobile.Domain.Trade.History;

namespace Mobile.ViewModels.Apps.TradeApp.History;

public sealed class AllSymbolsHistoryFilter : IAllSymbolsHistoryFilter
{
    private readonly IHistoryFilterDateRangeService _historyFilterDateRangeService;
    private readonly IHistoryFilterSettingsStorage _historyFilterSettingsStorage;

    public AllSymbolsHistoryFilter(
        IHistoryFilterSettingsStorage historyFilterSettingsStorage,
        IHistoryFilterDateRangeService historyFilterDateRangeService)
    {
        _historyFilterSettingsStorage = historyFilterSettingsStorage;
        _historyFilterDateRangeService = historyFilterDateRangeService;
        _historyFilterSettingsStorage.PeriodChangedForAll += RaiseChanged;
        _historyFilterDateRangeService.IsReadyChanged += RaiseChanged;
        _historyFilterDateRangeService.RecalculationRequired += RaiseChanged;
    }

    public event Action? Changed;

    #region Public methods

    public bool MatchesTheFilter(IClosingLightDeal item)
    {
        // Short-circuits: while the range service is not ready, IsWithinRange is never called and
        // every deal is rejected.
        return _historyFilterDateRangeService.IsReady && _historyFilterDateRangeService.IsWithinRange(
            _historyFilterSettingsStorage.CurrentAllSymbolsSettings, item.ExecutionTimeUtc);
    }

    public void Dispose()
    {
        _historyFilterSettingsStorage.PeriodChangedForAll -= RaiseChanged;
        _historyFilterDateRangeService.IsReadyChanged -= RaiseChanged;
        _historyFilterDateRangeService.RecalculationRequired -= RaiseChanged;
    }

    #endregion

    #region Private methods

    private void RaiseChanged()
    {
        Changed.Raise();
    }

    #endregion
}
