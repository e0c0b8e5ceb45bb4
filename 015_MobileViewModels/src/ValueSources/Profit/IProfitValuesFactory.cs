using Mobile.Domain.Assets.DepositAsset;
using Mobile.Domain.Context;
using Mobile.Domain.Exchangers;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trade.Calculations;
using Mobile.Domain.Traders;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;
using Mobile.ViewModels.Apps.TradeApp.Orders.Protections;
using Mobile.ViewModels.Instrumentation.Formatting;

namespace Mobile.ViewModels.ValueSources.Profit;

public interface IProfitValuesFactory
{
    IValueSourcePerDependency<decimal?> GrossProfitInDepositAsset(ISymbol symbol, Size size, decimal pips);
    /// <summary>
    /// The gross profit of the size moving by the pips, as a percentage of the account balance.
    /// </summary>
    IValueSourcePerDependency<string> GrossProfitInBalancePercentageAsString(ISymbol symbol, Size size, decimal pips);
    /// <summary>
    /// The same share of the balance as a number (percent), before formatting.
    /// </summary>
    IValueSourcePerDependency<decimal?> GrossProfitInBalancePercentage(ISymbol symbol, Size size, decimal pips);
    IFormattedGrossProfitInDepositAssetValueSource GrossProfitInDepositAsset(ISymbolContext symbolContext, ISizeContext sizeContext, IEstimatedPriceValueSource estimatedPriceValueSource, IEntryPriceValueSource entryPriceValueSource, IContext<TradeSide> tradeSideContext);
}
