/*
 * Assembles chains of profit value sources for a symbol, a size and a pip distance. Gross profit
 * in the quote asset is computed first, then wrapped to convert it to the deposit asset, and that
 * converted source feeds either a formatted money string, a balance percentage, or a percentage
 * string. Each public call builds its whole chain anew, so two calls never share inner sources,
 * and the caller owns and must dispose what it gets. A separate overload instead builds one
 * formatted source from live symbol, size, trade side and price inputs.
 */
using Core.Container;
using Mobile.Domain.Account;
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
using Mobile.ViewModels.ValueSources.Orders;

namespace Mobile.ViewModels.ValueSources.Profit;

[Export(InstanceKind.SingleInstancePerApplication, new[] { typeof(IProfitValuesFactory) })]
public sealed class ProfitValuesFactory : IProfitValuesFactory
{
    private readonly IDepositAssetProvider _depositAssetProvider;
    private readonly IDepositDeferExchangerFactory _depositDeferExchangerFactory;
    private readonly IDepositDeferExchangerWrapperFactory _depositDeferExchangerWrapperFactory;
    private readonly IMoneyFormatter _moneyFormatter;
    private readonly IProfitCalculationService _profitCalculationService;
    private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;

    public ProfitValuesFactory(
        IProfitCalculationService profitCalculationService,
        IDepositDeferExchangerFactory depositDeferExchangerFactory,
        IDepositAssetProvider depositAssetProvider,
        IMoneyFormatter moneyFormatter,
        ITradingAccountInfoRepository tradingAccountInfoRepository,
        IDepositDeferExchangerWrapperFactory depositDeferExchangerWrapperFactory)
    {
        _profitCalculationService = profitCalculationService;
        _depositDeferExchangerFactory = depositDeferExchangerFactory;
        _depositAssetProvider = depositAssetProvider;
        _moneyFormatter = moneyFormatter;
        _tradingAccountInfoRepository = tradingAccountInfoRepository;
        _depositDeferExchangerWrapperFactory = depositDeferExchangerWrapperFactory;
    }

    public IValueSourcePerDependency<string> GrossProfitInDepositAssetAsString(
        ISymbol symbol,
        Size size,
        decimal pips)
    {
        // A new deposit asset chain is created for this string source; nothing is reused from an
        // earlier call.
        return new MoneyFormattingFromDepositAssetValueSource(
            valueSource: GrossProfitInDepositAsset(symbol, size, pips),
            _moneyFormatter,
            _depositAssetProvider);
    }

    public IValueSourcePerDependency<decimal?> GrossProfitInDepositAsset(ISymbol symbol, Size size, decimal pips)
    {
        var grossProfitInQuoteAssetValueSource = GrossProfitInQuoteAsset(symbol, size, pips);

        // The symbol's quote asset is given alongside the quote asset profit source this wraps.
        return new ExchangedToDepositAssetValueSource(
            _depositDeferExchangerFactory,
            symbol.QuoteAsset,
            grossProfitInQuoteAssetValueSource);
    }

    public IValueSourcePerDependency<string> GrossProfitInBalancePercentageAsString(ISymbol symbol, Size size, decimal pips)
    {
        // Its numeric source yields null for a zero balance or a missing deposit amount.
        return new FormatAsPercentsValueSource(GrossProfitInBalancePercentage(symbol, size, pips));
    }

    public IValueSourcePerDependency<decimal?> GrossProfitInBalancePercentage(ISymbol symbol, Size size, decimal pips)
    {
        return new GrossProfitInPercentageValueSource(
            numeratorValueSource: GrossProfitInDepositAsset(symbol, size, pips),
            _tradingAccountInfoRepository);
    }

    // Unlike the overloads above, this one takes changing inputs as contexts and value sources and
    // returns a source that already formats its result.
    public IFormattedGrossProfitInDepositAssetValueSource GrossProfitInDepositAsset(ISymbolContext symbolContext,
        ISizeContext sizeContext, IEstimatedPriceValueSource estimatedPriceValueSource, IEntryPriceValueSource entryPriceValueSource, IContext<TradeSide> tradeSideContext)
    {
        return new FormattedGrossProfitInDepositAssetValueSource(
            symbolContext,
            tradeSideContext,
            sizeContext,
            estimatedPriceValueSource,
            entryPriceValueSource,
            _profitCalculationService,
            _depositAssetProvider,
            _moneyFormatter,
            _depositDeferExchangerWrapperFactory);
    }

    // For the Maximum size kind, the stake-based notional volume source is used as the volume for
    // the profit calculation.
    public IValueSourcePerDependency<decimal?> GrossProfitInQuoteAsset(ISymbol symbol, Size size, decimal pips)
    {
        if (size.Kind == DomainSizeKind.Maximum)
        {
            // Here the volume depends on a live exchange rate, so it stays null until the
            // exchanger can exchange, which makes the profit null too.
            var notionalVolumeValueSource = new NotionalVolumeValueSource(size.Stake, symbol, _depositDeferExchangerFactory);
            return new GrossProfitInQuoteAssetValueSource(symbol, pips, _profitCalculationService, notionalVolumeValueSource);
        }

        // Any other size kind uses its fixed volume, wrapped in a constant source so both branches
        // hand the same interface to the profit source.
        var volumeValueSource =
            new ConstantValueSource<decimal?>(new decimal?(size.Volume));
        return new GrossProfitInQuoteAssetValueSource(symbol, pips, _profitCalculationService, volumeValueSource);
    }
}
