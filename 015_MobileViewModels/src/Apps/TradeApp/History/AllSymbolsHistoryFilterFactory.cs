/*
 * Builds history filters of the AllSymbolsHistoryFilter kind and hands each one the settings
 * storage and date-range service received in the constructor. Each call returns a fresh instance,
 * so the filters share only those two injected services.
 */
using Core.Container;
using Mobile.Domain.Trade.History;
using Mobile.ViewModels.Apps.TradeApp.History;

namespace Mobile.ViewModels.Apps.TradeApp.History
{
    public class AllSymbolsHistoryFilterFactory : IHistoryFilterFactory
    {
        private readonly IHistoryFilterDateRangeService _historyFilterDateRangeService;
        private readonly IHistoryFilterSettingsStorage _historyFilterSettingsStorage;

        public AllSymbolsHistoryFilterFactory(
            IHistoryFilterSettingsStorage historyFilterSettingsStorage,
            IHistoryFilterDateRangeService historyFilterDateRangeService)
        {
            _historyFilterSettingsStorage = historyFilterSettingsStorage;
            _historyFilterDateRangeService = historyFilterDateRangeService;
        }

        public IHistoryFilter Create()
        {
            return new AllSymbolsHistoryFilter(_historyFilterSettingsStorage, _historyFilterDateRangeService);
        }

        /// <summary>
        /// The total gets the same kind of filter, built from the same services, but as its own
        /// instance rather than the one returned by Create.
        /// </summary>
        public IHistoryFilter CreateForTotal()
        {
            return Create();
        }
    }
}
