/*
 * Builds the formatted gross profit, in the deposit asset, of a prospective trade from its side,
 * size, symbol and estimated and entry prices. Any missing input makes the value a dash instead of
 * a number. A change on the deferred exchanger or in a ready status invalidates the cached string
 * so the next read recomputes it. The exchanger field is mutable and nullable, and its rate feeds
 * the profit conversion.
 */
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Assets.DepositAsset;
using Mobile.Domain.Context;
using Mobile.Domain.Exchangers;
using Mobile.Domain.Extensions;
using Mobile.Domain.Symbols.Exchangers.Defer;
using Mobile.Domain.Trade.Calculations;
using Mobile.Domain.Traders;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;
using Mobile.ViewModels.Apps.TradeApp.Orders.Protections;
using Mobile.ViewModels.Instrumentation.Formatting;

namespace Mobile.ViewModels.ValueSources.Profit;

public sealed partial class FormattedGrossProfitInDepositAssetValueSource : ValueSourcePerDependency<string>, IFormattedGrossProfitInDepositAssetValueSource, IDeferExchangerChangedListener, IIsReadyChangedListener
{
    private readonly IDepositAssetProvider _depositAssetProvider;
    private readonly IDepositDeferExchangerWrapperFactory _depositDeferExchangerWrapperFactory;
    private readonly IEntryPriceValueSource _entryPriceValueSource;
    private readonly IEstimatedPriceValueSource _estimatedPriceValueSource;
    private readonly IMoneyFormatter _moneyFormatter;
    private readonly IProfitCalculationService _profitCalculationService;
    private readonly ISizeContext _sizeContext;
    private readonly ISymbolContext _symbolContext;
    private readonly IContext<TradeSide> _tradeSideContext;
    /// <summary>
    /// Null until assigned; CalculateValue treats null the same as a missing rate.
    /// </summary>
    private IDeferExchanger? _deferExchanger;

    public FormattedGrossProfitInDepositAssetValueSource(
        ISymbolContext symbolContext,
        IContext<TradeSide> tradeSideContext,
        ISizeContext sizeContext,
        IEstimatedPriceValueSource estimatedPriceValueSource,
        IEntryPriceValueSource entryPriceValueSource,
        IProfitCalculationService profitCalculationService,
        IDepositAssetProvider depositAssetProvider,
        IMoneyFormatter moneyFormatter,
        IDepositDeferExchangerWrapperFactory depositDeferExchangerWrapperFactory)
    {
        _symbolContext = symbolContext;
        _tradeSideContext = tradeSideContext;
        _sizeContext = sizeContext;
        _profitCalculationService = profitCalculationService;
        _depositAssetProvider = depositAssetProvider;
        _moneyFormatter = moneyFormatter;
        _depositDeferExchangerWrapperFactory = depositDeferExchangerWrapperFactory;
        _estimatedPriceValueSource = estimatedPriceValueSource;
        _entryPriceValueSource = entryPriceValueSource;
        // Called last, after every field is set, so anything it starts can read them.
        StartCalculations();
    }

    public void OnDeferExchangerChanged(IDeferExchanger deferExchanger)
    {
        Invalidate();
    }

    public void OnIsReadyChanged(IReadyStatusProvider sender)
    {
        Invalidate();
    }

    protected override string CalculateValue()
    {
        // The checks run in this order and each returns the same dash, so the caller cannot tell
        // which input is missing.
        if (_depositAssetProvider.IsNotReady())
        {
            return "—";
        }

        if (!_estimatedPriceValueSource.Value.HasValue)
        {
            return "—";
        }

        var deferExchanger = _deferExchanger;
        // Comparing with true covers both a null exchanger and an exchanger without a rate.
        if (deferExchanger?.ExchangeRate.HasValue != true)
        {
            return "—";
        }

        if (!_entryPriceValueSource.Value.HasValue)
        {
            return "—";
        }

        var value = _profitCalculationService.CalculateGrossProfitInDepositAsset(
            _tradeSideContext.Value,
            _estimatedPriceValueSource.Value.Value,
            _entryPriceValueSource.Value.Value,
            _sizeContext.Value,
            _deferExchanger.ExchangeRate.Value,
            _depositAssetProvider.DepositAsset.Info.Digits,
            _symbolContext.Value.DigitsInfo.PipPosition);

        // The deposit asset's display name and digit count shape the text, and the sign is shown
        // as a prefix.
        return _moneyFormatter.FormatWithPrecisionAndPrefixAsSign(
            value,
            _depositAssetProvider.DepositAsset.DisplayName,
            _depositAssetProvider.DepositAsset.Info.Digits);
    }

    public override void Dispose()
    {
        // Stops the work started in the constructor before the base disposal runs.
        StopCalculations();
        base.Dispose();
    }
}
