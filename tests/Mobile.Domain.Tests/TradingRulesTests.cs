/*
 * Unit tests that check the domain's trading arithmetic against worked numbers: per-symbol margin
 * combining, account used margin, equity, free margin and margin level, profit in pips and money,
 * size arithmetic, price and money formatting, and the order of invalidation events in value
 * sources. Each test builds its domain objects directly and shares no state with the others. Two
 * private doubles at the end supply margin records and a deposit digit count that never changes.
 */
using System;
using Mobile.Domain.Application.Events;
using Mobile.Domain.Extensions;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Trade;
using Mobile.Domain.Trade.Calculations;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading;
using Mobile.Domain.ValueSources;

namespace Mobile.Domain.Tests;

public class TradingRulesTests
{
    /// <summary>
    /// Volume of one lot, so quantity 2 corresponds to volume 200,000 and quantity 0.5 to 50,000.
    /// </summary>
    private const decimal StandardLot = 100_000m;

    // ---- Margin ----

    [Theory]
    [InlineData(Account.TotalMarginCalculationType.Max, 500)]
    [InlineData(Account.TotalMarginCalculationType.Sum, 800)]
    [InlineData(Account.TotalMarginCalculationType.Net, 200)]
    public void MarginStrategies_CombineSellAndBuyMarginOfOneSymbol(Account.TotalMarginCalculationType type, decimal expected)
    {
        var strategy = new MarginPerSymbolCalculationStrategyFactory().Create(type);

        // With sell 300 and buy 500, Max gives 500, Sum gives 300 + 500 = 800, and Net gives 500 −
        // 300 = 200.
        Assert.Equal(expected, strategy.Calculate(sellMargin: 300m, buyMargin: 500m));
    }

    [Fact]
    public void UsedMargin_OffsetsOnlyOppositeSidesOfTheSameSymbol_AndRoundsToDepositDigits()
    {
        var service = new MarginCalculationService(new FixedDigits(2));
        var margins = new[]
        {
            new MarginInfo("EURUSD", TradeSide.Buy, 300m),
            new MarginInfo("EURUSD", TradeSide.Buy, 200.004m),
            new MarginInfo("EURUSD", TradeSide.Sell, 300m),
            new MarginInfo("GBPUSD", TradeSide.Sell, 100m),
        };

        // The total is EURUSD 500.004 plus GBPUSD 100, which is 600.004. With FixedDigits(2) it
        // rounds to 600.00, so the extra 0.004 would only show if the result were not rounded.
        var max = service.CalculateMargin(margins, new MaxMarginCalculationStrategy());

        // EURUSD: max(buy 500.004, sell 300); GBPUSD has one side and is added as it is.
        Assert.Equal(600.00m, max);
    }

    [Fact]
    public void EquityFreeMarginAndMarginLevel_FollowFromCashEquityBonusAndMargin()
    {
        var service = new MarginCalculationService(new FixedDigits(2));

        // The whole bonus of 500 is active while cash equity is 1000, and none of it is active
        // when cash equity is −50. Equity is then 1000 + 500 = 1500, free margin is 1500 − 500 =
        // 1000, and margin level is 1500 / 500 × 100 = 300. With zero margin the level is null
        // rather than a division result.
        var activeBonus = service.CalculateActiveBonus(cashEquity: 1000m, totalBonus: 500m);
        var equity = service.CalculateEquity(1000m, activeBonus);

        Assert.Equal(500m, activeBonus);
        Assert.Equal(0m, service.CalculateActiveBonus(cashEquity: -50m, totalBonus: 500m));
        Assert.Equal(1500m, equity);
        Assert.Equal(1000m, service.CalculateFreeMargin(equity, 500m));
        Assert.Equal(300m, service.CalculateMarginLevel(equity, 500m));
        Assert.Null(service.CalculateMarginLevel(equity, 0m));
    }

    // ---- Profit and loss ----

    [Theory]
    [InlineData(TradeSide.Buy, 50)]
    [InlineData(TradeSide.Sell, -50)]
    public void ProfitInPips_IsPositiveWhenThePriceMovesTheSidesWay(TradeSide side, decimal expectedPips)
    {
        // A move from 1.1000 to 1.1050 with a pip size of 0.0001 is 0.0050 / 0.0001 = 50 pips,
        // counted positive for Buy and negative for Sell.
        var pips = new PipsCalculationServiceImplementation().CalculateProfitInPips(side, 1.1000m, 1.1050m, 0.0001m);

        Assert.Equal(expectedPips, pips);
    }

    [Theory]
    [InlineData(TradeSide.Buy, 500)]
    [InlineData(TradeSide.Sell, -500)]
    public void GrossProfit_IsPriceDifferenceTimesVolumeTimesConversionRate(TradeSide side, decimal expected)
    {
        // One lot is volume 100,000, so 0.0050 × 100,000 × rate 1 = 500.
        var oneLot = Size.FromQuantity(1, StandardLot);

        var profit = ProfitCalculationService.CalculateGrossProfitInDepositAsset(
            side, estimatedClosePrice: 1.1050m, entryPrice: 1.1000m, oneLot,
            quoteToDepositConversionRate: 1m, profitAssetDigits: 2, pipPosition: 4);

        Assert.Equal(expected, profit);
    }

    [Fact]
    public void GrossProfit_OfAStake_IsPipsTimesStake_WithoutConversion()
    {
        // A stake size multiplies pips directly: 12 pips × stake 2 = 24. The 0.5 conversion rate
        // is not applied, otherwise the result would be 12.
        var profit = ProfitCalculationService.CalculateGrossProfitInDepositAsset(
            TradeSide.Buy, 1.1012m, 1.1000m, Size.FromStake(2m),
            quoteToDepositConversionRate: 0.5m, profitAssetDigits: 2, pipPosition: 4);

        Assert.Equal(24m, profit);
    }

    [Fact]
    public void NetProfit_AddsSwapAllCommissionsAndConversionFee()
    {
        // Swap, commissions and fee are passed as negatives and added, so 100 − 2 − 3 − 1 − 0.5 −
        // 0.3 = 93.2.
        var commissions = new Commissions(brokerCommission: -3m, partnerCommission: -1m, copyTradingCommission: -0.5m, isCopyTradingCommissionInner: null);

        var net = ProfitCalculationService.CalculateNetProfit(grossProfit: 100m, swap: -2m, commissions, pnlConversionFee: -0.3m);

        Assert.Equal(93.2m, net);
    }

    // ---- Sizes ----

    [Fact]
    public void Size_FromLotsEqualsSameVolume_AndArithmeticKeepsTheLotSize()
    {
        // Sizes compare by volume, so two lots equal 200,000. With the half lot added the quantity
        // is 2.5, and with it subtracted the volume is 150,000.
        var twoLots = Size.FromQuantity(2, StandardLot);
        var halfLot = Size.FromVolume(50_000m, StandardLot);

        Assert.Equal(Size.FromVolume(200_000m, StandardLot), twoLots);
        Assert.Equal(2m, twoLots.Quantity);
        Assert.Equal(2.5m, (twoLots + halfLot).Quantity);
        Assert.Equal(150_000m, (twoLots - halfLot).Volume);
        Assert.True(twoLots > halfLot);
        Assert.True(Size.FromStake(0m).IsZero);
    }

    [Fact]
    public void Size_StakeAndVolumeCannotBeCombined()
    {
        // A stake-based size and a volume-based size cannot be added; any
        // InvalidOperationException subtype passes.
        Assert.ThrowsAny<InvalidOperationException>(() => Size.FromStake(5m) + Size.FromVolume(1000m, StandardLot));
    }

    // ---- Price and money formatting ----

    [Fact]
    public void Prices_AreRoundedAndShownWithTheSymbolsDigits()
    {
        // Digits 5 sets the display precision and pip position 4 sets the pip size to 0.0001.
        // FormatPrice pads 1.1 to five decimals, and the quote rounds 1.123456 to 1.12346.
        var fiveDigits = new DigitsInfo(digits: 5, pipPosition: 4);

        Assert.Equal("1.10000", fiveDigits.FormatPrice(1.1m));
        Assert.Equal(0.0001m, fiveDigits.PipSize);
        Assert.Equal("1.12346", new Quote(fiveDigits, 1.123456m).GetFormattedPrice());
        Assert.Equal("1.500", 1.5d.Format(3));
    }

    [Fact]
    public void Money_IsShownWithTwoDecimalsAndNonBreakingSpaceBetweenThousands()
    {
        // The value is rounded to two decimals with U+00A0 as the thousands separator. −0.499
        // rounds to −0.50 and keeps its sign.
        Assert.Equal("1\u00A0234\u00A0567.89", 1_234_567.891m.ToStringWithSpaceAndPointSeparatorsRoundedToTwoDecimalPlaces());
        Assert.Equal("-0.50", (-0.499m).ToStringWithSpaceAndPointSeparatorsRoundedToTwoDecimalPlaces());
    }

    // ---- Value sources ----

    [Fact]
    public void EagerValueSource_RaisesAChange_ThatAnotherListenerOfItsSourceReadFirst()
    {
        // The source listener is registered before AsEager and reads eager.Value inside the
        // source's Invalidated handler, and it must already see 2. The eager wrapper raises its
        // own Invalidated exactly once. The handler captures the variable eager, which is assigned
        // before SetValue runs.
        var source = new VariableValueSource<int>(1);
        IEagerValueSource<int> eager = null;
        var readByOther = 0;
        source.Invalidated += () => readByOther = eager.Value;
        eager = source.AsEager();
        var raised = 0;
        eager.Invalidated += () => raised++;

        source.SetValue(2);

        Assert.Equal(2, readByOther);
        Assert.Equal(1, raised);
    }

    /// <summary>
    /// Positional record that supplies the three IMarginInfo values the margin service groups by
    /// symbol and side.
    /// </summary>
    private sealed record MarginInfo(string SymbolName, TradeSide TradeSide, decimal UsedMargin) : IMarginInfo;

    /// <summary>
    /// Deposit digit source fixed at construction. Adding to or removing from Invalidated does
    /// nothing, so no change is ever raised. InvalidatedEvent is a fresh event that nothing fires,
    /// and Dispose has nothing to release.
    /// </summary>
    private sealed class FixedDigits(int digits) : IDepositAssetDigitsEagerValueSource
    {
        public int Value => digits;

        public IEvent<IInvalidatedEventListener> InvalidatedEvent { get; } = new Event<IInvalidatedEventListener>();

        public event Action Invalidated
        {
            add { }
            remove { }
        }

        public void Dispose()
        {
        }
    }
}
