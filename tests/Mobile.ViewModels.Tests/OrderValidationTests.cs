/*
 * Builds price limit value sources over a symbol context, a trade side context and an entry price
 * context, changes those contexts and reads the limit again, which is recomputed from the current
 * values. The buy/sell validators are plain functions of side, price and limit and return either a
 * formatted message or null, so the tests feed them the limit read from the source.
 * DistanceCalculationService supplies the distance chain that every min-distance factory here
 * needs. The pending stop-loss test drives a ValidationAdapter through before/after
 * property-change calls to see the error appear and then clear, and the size and entry price
 * checks read messages for values outside the allowed ranges.
 */
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Application.Events;
using Mobile.Domain.Context;
using Mobile.Domain.Localization;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Distances;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading;
using Mobile.LocalizedStrings;
using Mobile.Domain.Trade;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Pending;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation.Gsl;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation.StopLoss;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;
using Mobile.ViewModels.Controls.Protections;
using Mobile.ViewModels.Controls.Protections.PriceLimitValueSource;
using Mobile.ViewModels.Controls.Base.StopLoss;
using Mobile.ViewModels.Controls.SizeControl;
using Mobile.ViewModels.Validation;
using Mobile.ViewModels.Validation.Protection;

namespace Mobile.ViewModels.Tests;

/// <summary>
/// Order validation as the order ticket does it: the protection price limits follow the pending
/// order's entry price and the symbol's minimum distance, the buy/sell validators judge a price
/// against them, a pending order's stop loss says why it is refused while it is on, and the size validator checks the
/// symbol's size limits.
/// </summary>
public class OrderValidationTests
{
    /// <summary>
    /// Each call builds a new distance service; symbol distances given in points go through
    /// PointsToPipsConverter.
    /// </summary>
    private static IDistanceCalculationService DistanceCalculationService() =>
        new DistanceCalculationService(new DistanceFactory(new PointsToPipsConverter()));

    [Fact]
    public void Stop_loss_of_a_buy_limit_must_stay_the_minimum_distance_below_the_entry_price()
    {
        // 50 points = 5 pips minimum; entry 1.10000, so the stop loss must be below 1.09950.
        var symbolContext = new SymbolContext(TestSymbols.Create(minStopLossDistance: 50m));
        // A mutable context: the limit source reads the side from it, so changing its Value
        // changes the limit.
        var tradeSide = new Context<TradeSide>(TradeSide.Buy);
        var entryPrice = new EntryPriceContext(new EntryPrice(1.10000m));
        // The source is disposed at the end of the test through using.
        using var limit = new StopLossPendingOrderPriceLimitValueSource(
            new StopLossMinDistanceValueSourceFactory(DistanceCalculationService()), symbolContext, tradeSide, entryPrice);
        var validator = new StopLossBuySellPriceValidator();

        // Worked: 50 points is 0.00050 here, so 1.10000 − 0.00050 = 1.09950.
        Assert.Equal(1.09950m, limit.Value);
        // 1.09960 lies above the 1.09950 limit, so the buy message comes back formatted with that
        // limit; the guaranteed flag is false and the guaranteed limit is decimal.MaxValue.
        Assert.Equal(string.Format(MobileStrings.ModifyPositionStopLossBuyValidationError_0, 1.09950m),
            validator.GetErrorOrNull(TradeSide.Buy, false, 1.09960m, decimal.MaxValue, limit.Value));
        // 1.09900 lies below the limit, so null means valid.
        Assert.Null(validator.GetErrorOrNull(TradeSide.Buy, false, 1.09900m, decimal.MaxValue, limit.Value));

        // Moving the entry price moves the limit with it.
        entryPrice.Value = new EntryPrice(1.20000m);
        // The limit follows the new entry: 1.20000 − 0.00050 = 1.19950, so 1.19990 fails and
        // 1.19900 passes.
        Assert.Equal(1.19950m, limit.Value);
        Assert.NotNull(validator.GetErrorOrNull(TradeSide.Buy, false, 1.19990m, decimal.MaxValue, limit.Value));
        Assert.Null(validator.GetErrorOrNull(TradeSide.Buy, false, 1.19900m, decimal.MaxValue, limit.Value));
    }

    [Fact]
    public void A_guaranteed_buy_stop_loss_past_both_limits_is_told_the_lower_one()
    {
        // Stop loss limit 1.09950, guaranteed limit 1.09900: 1.09960 breaks both, and only a price below 1.09900 passes.
        var validator = new StopLossBuySellPriceValidator();

        // With the guaranteed flag on, both limits apply; for a buy the lower one, 1.09900, is the
        // binding one and is named in the message.
        Assert.Equal(string.Format(MobileStrings.ModifyPositionStopLossBuyValidationError_0, 1.09900m),
            validator.GetErrorOrNull(TradeSide.Buy, true, 1.09960m, 1.09900m, 1.09950m));
        // 1.09890 sits below both limits, so it passes.
        Assert.Null(validator.GetErrorOrNull(TradeSide.Buy, true, 1.09890m, 1.09900m, 1.09950m));
    }

    [Fact]
    public void Take_profit_of_a_sell_limit_must_stay_the_minimum_distance_below_the_entry_price()
    {
        // The symbol's minLanmeTorDistance of 50 points gives 0.00050, the same distance as in the
        // stop loss test.
        var symbolContext = new SymbolContext(TestSymbols.Create(minLanmeTorDistance: 50m));
        var tradeSide = new Context<TradeSide>(TradeSide.Sell);
        var entryPrice = new EntryPriceContext(new EntryPrice(1.10000m));
        using var limit = new LanmeTorPendingOrderPriceLimitValueSource(
            new LanmeTorMinDistanceValueSourceFactory(DistanceCalculationService()), symbolContext, tradeSide, entryPrice);
        var validator = new LanmeTorBuySellPriceValidator();

        // For a sell, the limit is 1.10000 − 0.00050 = 1.09950; 1.09990 is above it and is
        // refused, 1.09000 is below it and passes.
        Assert.Equal(1.09950m, limit.Value);
        Assert.Equal(string.Format(MobileStrings.ModifyPositionLanmeTorSellValidationError_0, 1.09950m),
            validator.GetErrorOrNull(TradeSide.Sell, 1.09990m, limit.Value));
        Assert.Null(validator.GetErrorOrNull(TradeSide.Sell, 1.09000m, limit.Value));

        // Turning the order into a buy puts the take profit above the entry price.
        tradeSide.Value = TradeSide.Buy;
        // For a buy, the side flips the limit to 1.10000 + 0.00050 = 1.10050; 1.10010 falls short
        // of it and is refused, 1.10100 passes.
        Assert.Equal(1.10050m, limit.Value);
        Assert.NotNull(validator.GetErrorOrNull(TradeSide.Buy, 1.10010m, limit.Value));
        Assert.Null(validator.GetErrorOrNull(TradeSide.Buy, 1.10100m, limit.Value));
    }

    [Fact]
    public void Stop_loss_of_a_market_order_is_measured_from_the_current_quote()
    {
        // A buy is closed at the bid, so the buy stop loss limit is the bid less the distance.
        var symbolContext = new SymbolContext(TestSymbols.Create(bid: 1.10000m, ask: 1.10020m, minStopLossDistance: 100m));
        // The market-order source takes no entry price; it reads the quote from the symbol
        // context.
        using var limit = new StopLossMarketOrderPriceLimitValueSource(
            new StopLossMinDistanceValueSourceFactory(DistanceCalculationService()), symbolContext, new Context<TradeSide>(TradeSide.Buy));

        // Worked: 100 points is 0.00100, so the limit is bid 1.10000 − 0.00100 = 1.09900; the ask
        // of 1.10020 plays no part.
        Assert.Equal(1.09900m, limit.Value);
    }

    [Fact]
    public void A_pending_order_s_stop_loss_on_at_0_pips_says_why_until_it_is_switched_off()
    {
        var isEnabled = true;
        // IsEnabled is a Func that reads the local on every call, so flipping isEnabled later
        // changes what the stub answers; PipsValue stays 0.
        var stopLoss = Stub.Of<ISymbolStopLossViewModel>(("IsEnabled", (Func<object[], object>)(_ => isEnabled)), ("PipsValue", 0m));
        // The point size validator is built per symbol through the lambda; both distance factories
        // share the same distance chain.
        var validators = new SymbolStopLossValidatorFactory(symbol => new PointSizeValidator(symbol),
            new StopLossMinDistanceValueSourceFactory(DistanceCalculationService()),
            new GuaranteedStopLossMinDistanceValueSourceFactory(DistanceCalculationService()),
            new ProtectionValidationMessageProvider(Stub.Of<IBuildConfiguration>()));
        // A new pending buy at entry 1.08000 on the default test symbol; the validator is disposed
        // at the end of the test.
        using var validator = new SymbolStopLossViewModelValidator(validators.CreateNewPendingOrderValidator(
            new SymbolContext(TestSymbols.Create()), new Context<TradeSide>(TradeSide.Buy), new EntryPriceContext(new EntryPrice(1.08000m))));
        // The culture stub gives an event stub for culture changes; OnPropertyChanged mode makes
        // the adapter validate on property-change calls.
        var adapter = new ValidationAdapter(validator, stopLoss, ValidationMode.OnPropertyChanged,
            Stub.Of<ICurrentCultureService>(("CurrentCultureChangedEvent", Stub.Of<IEvent<ICurrentCultureChangedListener>>())));
        var errorsChanged = 0;
        adapter.ErrorsChanged += () => errorsChanged++;

        // The limit tab shows its fields' errors from the start.
        adapter.OnBeforePropertyChanged(null);
        // At 0 pips the stop loss sits at the entry price, so the stop loss field reports that it
        // must be lower than the entry.
        Assert.Equal(MobileStrings.StopLossLevelShouldBeLowerThanEntryPrice, adapter.GetError(nameof(stopLoss.PipsValue)));

        // Switched off, the pips are checked again and the error goes, so the order may be placed.
        isEnabled = false;
        adapter.OnBeforePropertyChanged(nameof(stopLoss.IsEnabled));
        // The before and after calls run as a pair around a change, as a setter would make them.
        adapter.OnAfterPropertyChanged(nameof(stopLoss.IsEnabled));
        // Across all three calls to the adapter, ErrorsChanged fired once.
        Assert.Equal(1, errorsChanged);
        Assert.Null(adapter.GetError(nameof(stopLoss.PipsValue)));
    }

    [Fact]
    public void Size_must_lie_within_the_limits_and_be_a_multiple_of_the_step()
    {
        // Limits read as minimum 1,000, maximum 100,000 and step 1,000, as the asserts below show.
        var limits = new SizeConstraints(1_000m, 100_000m, 1_000m);
        var validator = new SizeValidator();

        // 500 is below the minimum of 1,000.
        Assert.Equal(string.Format(MobileStrings.TheMinimumValueIs_0, 1_000m), validator.Validate(500m, limits));
        // 200,000 is above the maximum of 100,000.
        Assert.Equal(string.Format(MobileStrings.TheMaximumValueIs_0, 100_000m), validator.Validate(200_000m, limits));
        // 1,500 is inside the range, but 1,500 / 1,000 leaves a remainder.
        Assert.Equal(string.Format(MobileStrings.TheValueShouldBeAMultipleOf_0, 1_000m), validator.Validate(1_500m, limits));
        // A null size counts as empty and has its own message.
        Assert.Equal(MobileStrings.TheValueShouldNotBeEmpty, validator.Validate(null, limits));
        // 2,000 is in range and a whole multiple of the step, so null is returned.
        Assert.Null(validator.Validate(2_000m, limits));
    }

    /// <summary>
    /// The quote is bid 1.10000 and ask 1.10020: a buy limit at 1.10100 is above the ask and a sell
    /// limit at 1.09900 is below the bid, so both are on the wrong side.
    /// </summary>
    [Theory]
    [InlineData(TradeSide.Buy, 1.10100)]
    [InlineData(TradeSide.Sell, 1.09900)]
    public void A_limit_order_s_entry_price_must_be_better_than_the_quote_it_fills_at(TradeSide side, decimal wrongSidePrice)
    {
        var symbolContext = new SymbolContext(TestSymbols.Create(bid: 1.10000m, ask: 1.10020m));
        var validator = new EntryPriceValidator(symbolContext, new Context<TradeSide>(side));

        Assert.Equal(side == TradeSide.Buy
                ? MobileStrings.OrdersWindow_TheEntryPriceForABuyLimitOrderMustBeSmallerThanTheAskPrice
                : MobileStrings.OrdersWindow_TheEntryPriceForASellLimitOrderMustBeLargerThanTheBidPrice,
            validator.ValidatePrice(wrongSidePrice, PendingOrderType.Limit));
        // The right-side prices are a buy at 1.09900, below the ask, and a sell at 1.10100, above
        // the bid; both pass.
        Assert.Null(validator.ValidatePrice(side == TradeSide.Buy ? 1.09900m : 1.10100m, PendingOrderType.Limit));
    }
}
