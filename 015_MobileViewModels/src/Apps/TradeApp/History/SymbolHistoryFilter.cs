/*
 * Narrows the inherited date-range filter to deals of the currently selected symbol, so both the
 * symbol name and the stored period must match.
 */
using Mobile.Domain.Context;
using Mobile.Domain.Deals;
using Mobile.Domain.Trade.History;

namespace Mobile.ViewModels.Apps.TradeApp.History;

public sealed class SymbolHistoryFilter(
    ISymbolContext symbolContext,
    IHistoryFilterSettingsStorage historyFilterSettingsStorage,
    IHistoryFilterDateRangeService historyFilterDateRangeService) :
    SymbolHistoryFilterForTotal(symbolContext, historyFilterSettingsStorage, historyFilterDateRangeService)
{
    public override bool MatchesTheFilter(IClosingLightDeal item)
    {
        // Compared by name against the context's current value on each call, so switching symbols
        // changes the result without rebuilding the filter.
        if (item.Symbol.Name != SymbolContext.Value.Name)
        {
            return false;
        }

        return base.MatchesTheFilter(item);
    }
}
