/*
 * Filter factory whose filters are scoped by a symbol context, the filter settings storage and the
 * date range service. Create returns the filter for the listed deals, and CreateForTotal returns
 * the filter used for the total. Each call builds a new filter from the same three dependencies,
 * so separate callers never share a filter.
 */
using Mobile.Domain.Context;
using Mobile.Domain.Trade.History;

namespace Mobile.ViewModels.Apps.TradeApp.History
{
    public class SymbolHistoryFilterFactory : IHistoryFilterFactory
    {
        private readonly IHistoryFilterDateRangeService _historyFilterDateRangeService;
        private readonly IHistoryFilterSettingsStorage _historyFilterSettingsStorage;
        private readonly ISymbolContext _symbolContext;

        public SymbolHistoryFilterFactory(
            ISymbolContext symbolContext,
            IHistoryFilterSettingsStorage historyFilterSettingsStorage,
            IHistoryFilterDateRangeService historyFilterDateRangeService)
        {
            _symbolContext = symbolContext;
            _historyFilterSettingsStorage = historyFilterSettingsStorage;
            _historyFilterDateRangeService = historyFilterDateRangeService;
        }

        public IHistoryFilter Create()
        {
            return new SymbolHistoryFilter(_symbolContext, _historyFilterSettingsStorage, _historyFilterDateRangeService);
        }

        /// <summary>
        /// Same dependencies as Create, but it builds the total-variant filter type.
        /// </summary>
        public IHistoryFilter CreateForTotal()
        {
            return new SymbolHistoryFilterForTotal(_symbolContext, _historyFilterSettingsStorage, _historyFilterDateRangeService);
        }
    }
}
