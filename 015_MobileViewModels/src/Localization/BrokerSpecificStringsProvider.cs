/*
 * Maps each label the interface asks for to a MobileStrings resource. Several labels share one
 * resource, and names often differ from the resources they read, so a property's text cannot be
 * inferred from its name. A resource used by more than one property changes all of them when its
 * text changes.
 */
using Core.Container;
using Mobile.LocalizedStrings;

namespace Mobile.ViewModels.Localization;

/// <summary>
/// The broker's wording of order, symbol, swap, pip and size labels. This broker calls a symbol a
/// market. Each text is read from the resources on every get, so it follows the current culture.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IBrokerSpecificStringsProvider))]
public class BrokerSpecificStringsProvider : IBrokerSpecificStringsProvider
{
    public string CreateOrderPageTitle => MobileStrings.CreateOrderPageTitle;
    /// <summary>
    /// The tab titles reuse the generic Market, Limit and Stop strings rather than order-specific
    /// ones.
    /// </summary>
    public string MarketOrderTabTitle => MobileStrings.Market;
    public string LimitOrderTabTitle => MobileStrings.Limit;
    public string StopOrderTabTitle => MobileStrings.Stop;
    public string StopLimitOrderTabTitle => MobileStrings.StopLimit;
    public string NewOrderButtonTitle => MobileStrings.NewOrderButtonTitle;
    /// <summary>
    /// Uses the same resource as FindAndAddSymbolsPageTitle, so editing that text changes both the
    /// menu and the page title.
    /// </summary>
    public string FindAddSymbolsMenu => MobileStrings.FindAndAddMarkets;
    public string SwapLong => MobileStrings.SwapLong;
    public string SwapShort => MobileStrings.SwapShort;
    /// <summary>
    /// Reads a symbol information resource named for funding rather than swaps.
    /// </summary>
    public string ThreeDaysSwaps => MobileStrings.SymbolInformation_ThreeDaysFunding;
    /// <summary>
    /// Unrealized and realized swaps both read the short resource variants, whose names use British
    /// spelling.
    /// </summary>
    public string UnrealizedSwaps => MobileStrings.UnrealisedSwapsShort;
    public string RealizedSwaps => MobileStrings.RealisedSwapsShort;
    public string FindSymbolHint => MobileStrings.FindSymbol;
    public string FindAndAddSymbolsPageTitle => MobileStrings.FindAndAddMarkets;
    public string AddSymbols => MobileStrings.AddSymbols;
    public string SymbolInfo => MobileStrings.SymbolInfo;
    public string Symbol => MobileStrings.Symbol;
    /// <summary>
    /// Reuses the price alert view's string rather than a symbol information one.
    /// </summary>
    public string SelectSymbol => MobileStrings.SetPriceAlertView_SelectSymbol;
    public string MinimumTradeQuantity => MobileStrings.SymbolInformation_MinimumTradeQuantity;
    public string MaximumTradeQuantity => MobileStrings.SymbolInformation_MaximumTradeQuantity;
    public string MinimumTradeVolume => MobileStrings.SymbolInformation_MinimumTradeVolume;
    public string MaximumTradeVolume => MobileStrings.SymbolInformation_MaximumTradeVolume;
    public string MinimumTradeSize => MobileStrings.SymbolInformation_MinimumTradeSize;
    public string MaximumTradeSize => MobileStrings.SymbolInformation_MaximumTradeSize;
    /// <summary>
    /// The quantity labels read the deal details resources, while the matching volume labels below
    /// read top-level resources.
    /// </summary>
    public string RequestedQuantity => MobileStrings.DealDetails_RequestedQuantity;
    public string OpeningQuantity => MobileStrings.DealDetails_OpeningQuantity;
    public string FilledQuantity => MobileStrings.DealDetails_FilledQuantity;
    public string RequestedVolume => MobileStrings.RequestedVolume;
    public string OpeningVolume => MobileStrings.OpeningVolume;
    public string FilledVolume => MobileStrings.FilledVolume;
    public string CurrentQuantity => MobileStrings.CurrentQuantity;
    public string Quantity => MobileStrings.Quantity;
    public string Volume => MobileStrings.Volume;
    public string SymbolInfoMinimumChange => MobileStrings.SymbolInformation_MinimumChange;
    public string PipsAsObjective => MobileStrings.PipsAsObjective;
    public string PipsInPlural => MobileStrings.PipsInPlural;
    public string StopLossDistancePips => MobileStrings.StopLossDistancePips;
    public string LanmeTorDistancePips => MobileStrings.LanmeTorDistancePips;
    /// <summary>
    /// The minimum distance labels read symbol info resources, while the plain distance labels
    /// above do not.
    /// </summary>
    public string MinStopLossDistancePips => MobileStrings.SymbolInfo_MinStopLossDistancePips;
    public string MinLanmeTorDistancePips => MobileStrings.SymbolInfo_MinLanmeTorDistancePips;
    public string MinGuaranteedStopLossDistancePips => MobileStrings.SymbolInfo_MinGuaranteedStopLossDistancePips;
    public string SpotPrice => MobileStrings.SpotPrice;
    public string PositionProfitTitle => MobileStrings.PositionProfitTitle;
    /// <summary>
    /// The gross PnL balance line reads the short unrealised gross resource.
    /// </summary>
    public string BalanceLine_GrossPnL => MobileStrings.UnrealisedGrossPnLShort;
    public string ProfileManagementAgreement => MobileStrings.ProfileManagementAgreement;
    public string Symbols => MobileStrings.Symbols;
    public string AllSymbols => MobileStrings.AllSymbols;
    public string SymbolDescription => MobileStrings.SymbolDescription;
}
