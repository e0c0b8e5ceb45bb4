/*
 * Holds one trading order as a mutable snapshot that is kept current from newer copies of the same
 * order. The constructor turns raw volume or stake into sizes, records whether protection was
 * given as prices or pips, and computes the initial distance to market. UpdateFrom copies state
 * from another IOrder, recalculates only when the entry price or the stop trigger method changed,
 * and then raises Updated. RecalculateValues raises Recalculated only when Distance actually
 * changes. Stop loss and LanmeTor prices are derived from pips on read when no absolute price is
 * stored.
 */
using Mobile.Domain.Legacy;
using Mobile.Domain.Protection;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trade;
using Mobile.Domain.Trade.Calculations;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading.Protection;
using Mobile.Domain.Account;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Extensions;
using Mobile.Domain.Symbols.Quotes;
using Mobile.LocalizedStrings;

namespace Mobile.Domain.Trading.Orders;

public class Order : IOrder
{
    /// <summary>
    /// Used only to turn the gap between spot and entry into pips for Distance.
    /// </summary>
    private readonly IPipsCalculationService _pipsCalculationService;

    private decimal _entryPrice;

    /// <summary>
    /// Absolute prices. Null means the matching getter falls back to the pips value.
    /// </summary>
    private decimal? _stopLoss;

    private decimal? _lanmeTor;

    private TradeSide _tradeSide;

    public Order(IPipsCalculationService pipsCalculationService, long orderId, ITradingAccountInfoRepository tradingAccountInfoRepository, ISymbol symbol, decimal? executedVolume,
        decimal submittedVolume, decimal? submittedStake, DateTime openDateTime, decimal entryPrice, decimal? executionPrice, decimal? lanmeTor, decimal? stopLoss,
        decimal? lanmeTorInPips, decimal? stopLossInPips, TradeCommand tradeCommand, TradeSide tradeSide, OrderType pendingOrderType, DateTime? expireDate, string label,
        OrderStatus orderStatus, DateTime utcLastUpdateTime, DateTime? closeTime, string? comment, decimal? slippageInPips, OrderTimeInForce timeInForce,
        bool isClosingOrder, bool isStopLossTrailing, OrderTriggerMethod? stopTriggerMethod, OrderTriggerMethod? stopLossTriggerMethod, bool isGuaranteedStopLoss)
    {
        _pipsCalculationService = pipsCalculationService;
        OrderType = pendingOrderType;
        TradeCommand = tradeCommand;
        TradeSide = tradeSide;
        Id = orderId;
        Symbol = symbol;
        OpenTime = openDateTime;
        EntryPrice = entryPrice;
        ExecutionPrice = executionPrice;
        _lanmeTor = lanmeTor;
        _stopLoss = stopLoss;
        StopLossInPips = stopLossInPips;
        LanmeTorInPips = lanmeTorInPips;
        ExpireDate = expireDate;
        Label = label;
        Status = orderStatus;
        UtcLastUpdateTime = utcLastUpdateTime;
        Comment = comment;
        CloseTime = closeTime;
        SlippageInPips = slippageInPips;
        TimeInForce = timeInForce;
        IsClosingOrder = isClosingOrder;
        IsStopLossTrailing = isStopLossTrailing;
        StopTriggerMethod = stopTriggerMethod;
        StopLossTriggerMethod = stopLossTriggerMethod;

        // A stake, when given, takes precedence over submittedVolume. Otherwise the volume is
        // converted using the symbol's lot size.
        SubmittedSize = submittedStake.HasValue
            ? Size.FromStake(submittedStake.Value)
            : Size.FromVolume(submittedVolume, symbol.LotSize);

        // A null executed volume means nothing has been filled. For spread betting accounts the
        // executed size is the submitted size, whatever value executedVolume holds.
        ExecutedSize = executedVolume == null
            ? null
            : tradingAccountInfoRepository.TradingAccountInfo.TraderAccountType == AccountType.SpreadBetting
                ? SubmittedSize
                : Size.FromVolume(executedVolume.Value, symbol.LotSize);

        // This uses the raw constructor arguments, so an order given both a price and pips ends up
        // in Price mode.
        SetupProtectionPriceMode(stopLoss, lanmeTor, stopLossInPips, lanmeTorInPips);
        IsGuaranteedStopLoss = isGuaranteedStopLoss;

        // Distance starts as null. This call raises Recalculated only if the order is pending on
        // an enabled symbol that has a quote.
        RecalculateValues();
    }

    public long Id { get; }

    public ISymbol Symbol { get; }

    /// <summary>
    /// The remaining unfilled part: all of SubmittedSize until something executes, then submitted
    /// minus executed.
    /// </summary>
    public Size CurrentSize => ExecutedSize == null
        ? SubmittedSize
        : SubmittedSize - ExecutedSize;

    public Size ExecutedSize { get; private set; }

    public Size SubmittedSize { get; private set; }

    public string SymbolName => Symbol.Name;

    public OrderTriggerMethod? StopTriggerMethod { get; private set; }

    public OrderTriggerMethod? StopLossTriggerMethod { get; private set; }

    public bool IsGuaranteedStopLoss { get; private set; }

    public DateTime OpenTime { get; }

    public DateTime UtcLastUpdateTime { get; private set; }

    public OrderType OrderType { get; }

    public TradeSide TradeSide
    {
        get
        {
            // Both getter and setter assert the main thread. StopLoss and LanmeTor read this
            // when deriving from pips, so they share the rule.
            ThreadAssert.IsMain();
            return _tradeSide;
        }
        private set
        {
            ThreadAssert.IsMain();
            _tradeSide = value;
        }
    }

    public string? Comment { get; }

    public decimal EntryPrice
    {
        get => _entryPrice;
        private set
        {
            // Only the setter asserts the main thread. Reads of EntryPrice are not checked.
            ThreadAssert.IsMain();
            _entryPrice = value;
        }
    }

    public decimal? ExecutionPrice { get; private set; }

    public decimal? StopLoss
    {
        get
        {
            if (_stopLoss != null)
            {
                return _stopLoss;
            }

            if (StopLossInPips == null)
            {
                return null;
            }

            // For a sell the pips are added, so the stop lies above entry; for a buy they are
            // subtracted. Example: a buy with 20 stop-loss pips gives entry offset by -20 pips.
            var sideMultiplier = TradeSide == TradeSide.Sell ? StopLossInPips.Value : -StopLossInPips.Value;
            return EntryPrice.ToQuote(Symbol.DigitsInfo).AddPips(sideMultiplier).Value;
        }
    }

    public decimal? LanmeTor
    {
        get
        {
            if (_lanmeTor != null)
            {
                return _lanmeTor;
            }

            if (LanmeTorInPips == null)
            {
                return null;
            }

            // This is the opposite direction to StopLoss: a buy gets +pips above entry, a sell
            // gets -pips below it.
            var sideMultiplier = TradeSide == TradeSide.Buy ? LanmeTorInPips.Value : -LanmeTorInPips.Value;
            return EntryPrice.ToQuote(Symbol.DigitsInfo).AddPips(sideMultiplier).Value;
        }
    }

    public string TypeString
    {
        get
        {
            // Only pending-order commands have a label here. Any other command throws.
            switch (TradeCommand)
            {
                case TradeCommand.BuyLimit:
                    return MobileStrings.BuyLimit;
                case TradeCommand.BuyStop:
                    return MobileStrings.BuyStop;
                case TradeCommand.SellLimit:
                    return MobileStrings.SellLimit;
                case TradeCommand.SellStop:
                    return MobileStrings.SellStop;
                case TradeCommand.BuyStopLimit:
                    return MobileStrings.TradeWatch_TradeCommandBuyStopLimit;
                case TradeCommand.SellStopLimit:
                    return MobileStrings.TradeWatch_TradeCommandSellStopLimit;
                case TradeCommand.BuyMarketOnOpen:
                    return MobileStrings.BuyMarketOnOpen;
                case TradeCommand.SellMarketOnOpen:
                    return MobileStrings.SellMarketOnOpen;
                default:
                    throw new ArgumentOutOfRangeException(nameof(TradeCommand), TradeCommand, null);
            }
        }
    }

    public DateTime? CloseTime { get; private set; }

    public DateTime? ExpireDate { get; private set; }

    public decimal? StopLossInPips { get; private set; }

    public decimal? LanmeTorInPips { get; private set; }

    public bool IsStopLossTrailing { get; private set; }

    public long? PositionId { get; set; }

    public bool IsClosingOrder { get; private set; }

    public OrderTimeInForce TimeInForce { get; private set; }

    public decimal? SlippageInPips { get; private set; }

    public decimal? Distance { get; private set; }

    public TradeCommand TradeCommand { get; }

    public string Label { get; private set; }

    public OrderStatus Status { get; private set; }

    /// <summary>
    /// Depends on Status, so the result can change after UpdateFrom.
    /// </summary>
    public bool IsPending => OrderType.IsPending(Status);

    public ProtectionMode? ProtectionPriceMode { get; private set; }

    public event Action Updated;

    public event Action Recalculated;

    public void UpdateFrom(IOrder other)
    {
        // Captured before EntryPrice is overwritten, because the comparison afterwards would
        // always be false.
        var entryPriceWasUpdated = EntryPrice != other.EntryPrice;

        ExpireDate = other.ExpireDate;
        EntryPrice = other.EntryPrice;
        ExecutionPrice = other.ExecutionPrice;
        // If other.LanmeTor is derived from pips, it is stored here as a price and from then on
        // returned ahead of LanmeTorInPips.
        _lanmeTor = other.LanmeTor;
        LanmeTorInPips = other.LanmeTorInPips;
        _stopLoss = other.StopLoss;
        StopLossInPips = other.StopLossInPips;
        Status = other.Status;
        SubmittedSize = other.SubmittedSize;
        ExecutedSize = other.ExecutedSize;
        UtcLastUpdateTime = other.UtcLastUpdateTime;
        SlippageInPips = other.SlippageInPips;
        TimeInForce = other.TimeInForce;
        Label = other.Label;
        PositionId = other.PositionId;
        CloseTime = other.CloseTime;
        IsStopLossTrailing = other.IsStopLossTrailing;
        // Must run before StopTriggerMethod is reassigned below. Both the entry price and the
        // trigger method feed Distance, so a change to either forces RecalculateValues.
        var stopTriggerMethodIsUpdated = entryPriceWasUpdated || StopTriggerMethod != other.StopTriggerMethod;
        StopTriggerMethod = other.StopTriggerMethod;
        StopLossTriggerMethod = other.StopLossTriggerMethod;
        IsClosingOrder = other.IsClosingOrder;
        // Copied from the other order, not recomputed from the new stop loss and LanmeTor values.
        ProtectionPriceMode = other.ProtectionPriceMode;
        IsGuaranteedStopLoss = other.IsGuaranteedStopLoss;

        if (stopTriggerMethodIsUpdated)
        {
            RecalculateValues();
        }

        // Raised on every update, whether or not the values were recalculated.
        Updated.Raise();
    }

    public void RecalculateValues()
    {
        // A disabled symbol leaves Distance at its previous value and raises nothing.
        if (!Symbol.IsEnabled)
        {
            return;
        }

        // Orders that are not pending get a null spot price, and so a null Distance.
        var spotPrice = IsPending
            ? CalculateSpotPriceForPendingOrder()
            : null;

        var newDistance = spotPrice == null
            ? null
            : (decimal?)_pipsCalculationService.CalculateAbsoluteDistanceInPips(spotPrice.Value, EntryPrice, Symbol.DigitsInfo.PipSize);

        var recalculationRequired = false;
        // Recalculated fires only on a real change, including a change to or from null.
        if (newDistance != Distance)
        {
            Distance = newDistance;
            recalculationRequired = true;
        }

        if (recalculationRequired)
        {
            Recalculated.Raise();
        }
    }

    private decimal? CalculateSpotPriceForPendingOrder()
    {
        Quote? spotPrice;
        // By default a buy is compared with Ask and a sell with Bid. Opposite and DoubleOpposite
        // triggers swap this, so a buy watches Bid and a sell watches Ask.
        if (StopTriggerMethod.HasValue && (StopTriggerMethod.Value == OrderTriggerMethod.Opposite || StopTriggerMethod.Value == OrderTriggerMethod.DoubleOpposite))
        {
            spotPrice = TradeSide == TradeSide.Buy ? Symbol.Bid : Symbol.Ask;
        }
        else
        {
            spotPrice = TradeSide == TradeSide.Buy ? Symbol.Ask : Symbol.Bid;
        }
        // Null when the symbol has no quote for that side, which gives a null Distance.
        return spotPrice?.Value;
    }

    private void SetupProtectionPriceMode(decimal? stopLoss, decimal? lanmeTor, decimal? stopLossInPips, decimal? lanmeTorInPips)
    {
        // Absolute prices win over pips. With neither given, the mode is null.
        if (stopLoss.HasValue || lanmeTor.HasValue)
        {
            this.ProtectionPriceMode = ProtectionMode.Price;
            return;
        }

        if (stopLossInPips.HasValue || lanmeTorInPips.HasValue)
        {
            this.ProtectionPriceMode = ProtectionMode.Pips;
        }
        else
        {
            this.ProtectionPriceMode = null;
        }
    }
}
