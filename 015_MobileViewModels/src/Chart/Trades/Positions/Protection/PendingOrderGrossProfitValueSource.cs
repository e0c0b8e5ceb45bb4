/*
 * Computes the gross profit, in the deposit asset, that a pending order's protection would yield
 * at its current price. It returns null whenever an input is missing: the deposit asset isn't
 * ready, the exchanger can't convert, or no price or rate exists. Changes in the exchanger, in
 * readiness and in the price source all just invalidate the cached value, so the next read
 * recalculates it. The exchanger from the quote asset to the deposit asset is created lazily on
 * first calculation and then reused.
 */
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Assets.DepositAsset;
using Mobile.Domain.Extensions;
using Mobile.Domain.Protection;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Exchangers;
using Mobile.Domain.Symbols.Exchangers.Defer;
using Mobile.Domain.Trade.Calculations;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.Traders;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Chart.Trades.Positions.Protection;

public partial class PendingOrderGrossProfitValueSource : ValueSourcePerDependency<decimal?>, IProtectionGrossProfitValueSource, IDeferExchangerChangedListener, IIsReadyChangedListener
{
    private readonly IDeferExchangerFactory _deferExchangerFactory;
    private readonly IDepositAssetProvider _depositAssetProvider;
    private readonly IProfitCalculationService _profitCalculationService;
    private readonly IProtection _protection;
    private readonly IProtectionPriceValueSource _protectionPriceValueSource;
    /// <summary>
    /// This stays null until the first calculation that gets past the readiness check, and is set
    /// once by CreateDeferExchanger.
    /// </summary>
    private IDeferExchanger _deferExchanger;


    public void OnDeferExchangerChanged(IDeferExchanger deferExchanger)
    {
        Invalidate();
    }

    public void OnIsReadyChanged(IReadyStatusProvider sender)
    {
        Invalidate();
    }

    private void ProtectionPriceValueSourceOnInvalidated()
    {
        Invalidate();
    }

    protected override decimal? CalculateValue()
    {
        if (_depositAssetProvider.IsNotReady())
        {
            return null;
        }

        var depositAsset = _depositAssetProvider.DepositAsset;

        // Later calculations reuse the cached exchanger. The deposit asset passed here only
        // matters on the first call.
        var deferExchanger = _deferExchanger ?? CreateDeferExchanger(depositAsset);

        if (!deferExchanger.CanExchange)
        {
            return null;
        }

        TradeSide tradeSide = _protection.TradeSide;

        // This check passes if either the stored protection price or the dragged value exists.
        decimal? protectionPrice = _protection.ProtectionPrice ?? (decimal?)_protectionPriceValueSource.Value;

        if (protectionPrice == null)
        {
            return null;
        }

        decimal? exchangeRate = deferExchanger.ExchangeRate;

        if (exchangeRate == null)
        {
            return null;
        }

        // The price actually used comes only from the value source. If that is null, the result is
        // null even when the protection has a stored price.
        double? protectionPriceValue = _protectionPriceValueSource.Value;

        if (protectionPriceValue == null)
        {
            return null;
        }

        // Rounding uses the deposit asset's digits and the symbol's pip position.
        return _profitCalculationService.CalculateGrossProfitInDepositAsset(
            tradeSide,
            (decimal)protectionPriceValue.Value,
            _protection.EntryPrice,
            _protection.Size,
            exchangeRate.Value,
            depositAsset.Info.Digits,
            _protection.Symbol.DigitsInfo.PipPosition);
    }

    private IDeferExchanger CreateDeferExchanger(IAsset depositAsset)
    {
        _deferExchanger = _deferExchangerFactory.CreateExchanger(_protection.Symbol.QuoteAsset, depositAsset);

        // This registers this object as a listener, so later exchanger changes reach
        // OnDeferExchangerChanged and trigger recalculation.
        _deferExchanger.ChangedEvent.AddListener(this, true);

        return _deferExchanger;
    }
}
