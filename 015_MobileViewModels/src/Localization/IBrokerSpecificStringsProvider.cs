/*
 * Supplies display strings whose wording depends on the broker. They cover order creation pages
 * and tabs, symbol search and symbol info, trade amount limits, swaps, pip distances, and profit
 * and balance labels. Callers read a property each time they need the text. The interface has no
 * change event, so text is not pushed to callers when the culture changes.
 */
namespace Mobile.ViewModels.Localization
{
    public interface IBrokerSpecificStringsProvider
    {
        string CreateOrderPageTitle { get; }
        string MarketOrderTabTitle { get; }
        string LimitOrderTabTitle { get; }
        string StopOrderTabTitle { get; }
        string StopLimitOrderTabTitle { get; }
        string NewOrderButtonTitle { get; }
        string FindAddSymbolsMenu { get; }
        /// <summary>
        /// The swap labels cover the long and short sides, three-day swaps, and unrealized versus
        /// realized swaps.
        /// </summary>
        string SwapLong { get; }
        string SwapShort { get; }
        string ThreeDaysSwaps { get; }
        string UnrealizedSwaps { get; }
        string RealizedSwaps { get; }
        string FindSymbolHint { get; }
        string FindAndAddSymbolsPageTitle { get; }
        string AddSymbols { get; }
        string SymbolInfo { get; }
        string Symbol { get; }
        string SelectSymbol { get; }
        /// <summary>
        /// Amount labels come in three parallel families: quantity, volume and size. Each family
        /// has minimum and maximum limits, and quantity and volume also have requested, opening and
        /// filled variants. A screen should use one family consistently.
        /// </summary>
        string MinimumTradeQuantity { get; }
        string MaximumTradeQuantity { get; }
        string MinimumTradeVolume { get; }
        string MaximumTradeVolume { get; }
        string MinimumTradeSize { get; }
        string MaximumTradeSize { get; }
        string RequestedQuantity { get; }
        string OpeningQuantity { get; }
        string FilledQuantity { get; }
        string RequestedVolume { get; }
        string OpeningVolume { get; }
        string FilledVolume { get; }
        string CurrentQuantity { get; }
        string Quantity { get; }
        string Volume { get; }
        string SymbolInfoMinimumChange { get; }
        string PipsAsObjective { get; }
        string PipsInPlural { get; }
        /// <summary>
        /// Stop loss and LanmeTor distances each have a minimum-distance variant. Only stop loss
        /// also has a guaranteed minimum variant.
        /// </summary>
        string StopLossDistancePips { get; }
        string LanmeTorDistancePips { get; }
        string MinStopLossDistancePips { get; }
        string MinLanmeTorDistancePips { get; }
        string MinGuaranteedStopLossDistancePips { get;  }
        string SpotPrice { get; }
        string PositionProfitTitle { get; }
        string BalanceLine_GrossPnL { get; }   
        string ProfileManagementAgreement { get; }   
        string Symbols { get; }
        string AllSymbols { get; }
        string SymbolDescription { get; }
    }
}
