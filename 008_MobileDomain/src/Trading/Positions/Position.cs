/*
 * Holds the client-side state of one position. Its fields are filled at construction or copied
 * from a newer snapshot through Update, and its price-derived values come from
 * UpdateCalculatedValues. Entry price, StopLoss and LanmeTor are rounded to the symbol's digits on
 * every assignment, so Symbol must be set before them. Field copies raise Updated and notify
 * UpdatedEvent listeners. Recalculation raises SpotPriceChanged, then ProfitChanged and
 * Recalculated only when values move. The position owns a DeferExchanger for its quote asset,
 * whose CanExchange decides whether profits are kept, and releases it in Dispose.
 */
using System;
using System.Collections.Generic;
using Mobile.Domain.Application.Events;
using Mobile.Domain.Deals;
using Mobile.Domain.Equality;
using Mobile.Domain.Exchangers;
using Mobile.Domain.Extensions;
using Mobile.Domain.Instrumentation;
using Mobile.Domain.Listeners;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Exchangers.Defer;
using Mobile.Domain.Trade;
using Mobile.Domain.Trade.Calculations;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading.Protection;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;

namespace Mobile.Domain.Trading.Positions
{
    [System.Diagnostics.DebuggerDisplay("PID{Id}, Symbol = {Symbol.Name}, Volume = {Volume}")]
    public class Position : IPosition, INotifyUpdatedEvent
    {
        private readonly Event<IUpdatedEventListener> _updatedEvent;

        private static readonly ILogger _logger = LoggerFactory.GetClassLogger("Position");
        private decimal _entryPrice;
        /// <summary>
        /// Exposed read-only through Profits; only UpdateCalculatedValues changes it, by copying
        /// new values or resetting.
        /// </summary>
        private readonly PositionProfits _profits = new PositionProfits();

        private decimal? _stopLoss;
        private decimal? _lanmeTor;

        public Position(ISymbol symbol, long positionId, TradeSide tradeSide, decimal volume, decimal? stake, Size size, decimal commissions,
            string label, DateTime openDateTime, decimal usedMargin, decimal entryPrice, decimal? stopLoss, decimal? lanmeTor, decimal swap,
            DateTime utcLastUpdateTimestamp, string channel, string comment, PositionStatus status, decimal partnerCommission, decimal mirroringCommission,
            bool isStopLossTrailing, OrderTriggerMethod? stopLossTriggerMethod, IDepositDeferExchangerWrapperFactory traderDeferExchangerFactory, bool isGuaranteedStopLoss,
            decimal pnlConversionFeeRate, IEnumerable<AdditionalChannel> additionalChannel)
        {
            Commissions = new Commissions(commissions, partnerCommission, mirroringCommission, null);
            Comment = comment;
            Channel = channel;
            // Copies the incoming sequence into a list the position owns, so Update can clear and
            // refill it in place.
            AdditionalChannel = new List<AdditionalChannel>(additionalChannel);

            Id = positionId;
            Swap = swap;
            Label = label;
            TradeSide = tradeSide;
            // Must stay before EntryPrice, LanmeTor and StopLoss, because their setters round
            // through Symbol.DigitsInfo.
            Symbol = symbol;
            Volume = volume;
            Stake = stake;
            Size = size;
            OpenTime = openDateTime;
            UsedMargin = usedMargin;
            EntryPrice = entryPrice;
            LanmeTor = lanmeTor;
            StopLoss = stopLoss;
            Status = status;
            IsStopLossTrailing = isStopLossTrailing;
            StopLossTriggerMethod = stopLossTriggerMethod;
            UtcLastUpdateTime = utcLastUpdateTimestamp;
            // The exchanger converts from the symbol's quote asset; its CanExchange later decides
            // whether UpdateCalculatedValues keeps the profits.
            DeferExchanger = traderDeferExchangerFactory.CreateExchangerForFromAsset(symbol.QuoteAsset);
            IsGuaranteedStopLoss = isGuaranteedStopLoss;
            PnlConversionFeeRate = pnlConversionFeeRate;

            _updatedEvent = new Event<IUpdatedEventListener>();
        }

        public IPositionProfits Profits => _profits;

        public IDeferExchanger DeferExchanger { get; }

        public event Action ProfitChanged;
        public event Action<IPosition> Updated;
        public IEvent<IUpdatedEventListener> UpdatedEvent => _updatedEvent;

        public event Action<IPosition> Recalculated;

        /// <summary>
        /// Only StopLoss changes here, and it is rounded like any other assignment before listeners
        /// are notified.
        /// </summary>
        public void UpdateTrailingStopLoss(decimal stopPrice)
        {
            StopLoss = stopPrice;
            RaiseUpdated();
        }

        /// <summary>
        /// Listeners are notified even when the margin value is unchanged.
        /// </summary>
        public void UpdateUsedMargin(decimal usedMargin)
        {
            UsedMargin = usedMargin;
            RaiseUpdated();
        }

        public event Action SpotPriceChanged;

        public long Id { get; private set; }
        public decimal? Stake { get; private set; }
        public Size Size { get; private set; }
        public decimal Quantity => Volume.ToQuantity(Symbol);
        public int SymbolPipPosition => Symbol.DigitsInfo.PipPosition;
        public decimal Swap { get; private set; }
        public decimal? Pips { get; private set; }

        public List<AdditionalChannel> AdditionalChannel { get; }

        public string Label { get; }
        public ProfitSign NetProfitSign { get; private set; }
        public bool IsInvestment => Symbol.BaseAsset.AssetType == AssetType.Strategies;
        public ISymbol Symbol { get; private set; }
        public Commissions Commissions { get; private set; }
        public bool IsStopLossTrailing { get; private set; }
        public OrderTriggerMethod? StopLossTriggerMethod { get; private set; }
        public bool IsGuaranteedStopLoss { get; private set; }
        public decimal PnlConversionFeeRate { get; }

        #region IPosition

        public decimal UsedMargin { get; private set; }

        public decimal Volume { get; private set; }
        public DateTime OpenTime { get; private set; }
        public DateTime? CloseTime { get; private set; }

        /// <summary>
        /// Every price setter rounds with the current Symbol's DigitsInfo, so the stored value may
        /// differ from the one assigned.
        /// </summary>
        public decimal EntryPrice
        {
            get => _entryPrice;
            private set => _entryPrice = Symbol.DigitsInfo.RoundPrice(value);
        }

        public decimal? LanmeTor
        {
            get => _lanmeTor;
            private set => _lanmeTor = Symbol.DigitsInfo.RoundPrice(value);
        }

        public decimal? StopLoss
        {
            get => _stopLoss;
            private set => _stopLoss = Symbol.DigitsInfo.RoundPrice(value);
        }

        public decimal? EstimatedClosePrice { get; private set; }
        public DateTime UtcLastUpdateTime { get; private set; }
        public PositionStatus Status { get; private set; }
        public string Channel { get; private set; }
        public string Comment { get; private set; }

        #endregion

        #region IPositionForCalculation

        public string SymbolName => Symbol.Name;
        public TradeSide TradeSide { get; private set; }

        #endregion

        /// <summary>
        /// Snapshots the old close price, profits and pips first, so the later comparisons can tell
        /// which events to raise. SpotPriceChanged fires on every call, before any check.
        /// </summary>
        public void UpdateCalculatedValues(IPositionCalculatedValues positionCalculatedValues, IPositionProfits profits)
        {
            var previousEstimatedClosePrice = EstimatedClosePrice;
            var grossProfit = Profits.GrossProfit;
            var netProfit = Profits.NetProfit;
            var pips = Pips;
            EstimatedClosePrice = positionCalculatedValues.EstimatedClosePrice;
            Pips = positionCalculatedValues.Pips;
            _profits.UpdateFrom(profits);

            SpotPriceChanged.Raise();

            // Without a close price or a usable exchanger the profits cannot be given, so they are
            // wiped, the sign is forced to Zero, pips become null and the method returns without
            // raising ProfitChanged or Recalculated.
            if (!EstimatedClosePrice.HasValue || !DeferExchanger.CanExchange)
            {
                NetProfitSign = ProfitSign.Zero;
                Pips = null;
                _profits.Reset();
                return;
            }
            else
            {
                // Example: a net profit of -12.5 gives ProfitSign.Negative. ProfitChanged fires
                // only if gross or net differs from the snapshot.
                NetProfitSign = Profits.NetProfit.ToProfitSign();
                if (grossProfit != Profits.GrossProfit || netProfit != Profits.NetProfit)
                    ProfitChanged.Raise();
            }

            // Recalculated fires when any of the four tracked values moved, including a change in
            // pips or close price alone.
            if (previousEstimatedClosePrice != EstimatedClosePrice || grossProfit != Profits.GrossProfit || netProfit != Profits.NetProfit || pips != Pips)
                Recalculated.Raise(this);
        }

        /// <summary> Update self with attributes from the given position and raises the appropriate events. </summary>
        public PositionUpdatedFieldsEnum Update(IPosition position)
        {
            // The changed fields must be computed before any assignment below, because the
            // comparison reads the current values against the incoming ones.
            var updatedFields = GetChangedFieldsEnum(position);

            Id = position.Id;
            Swap = position.Swap;
            Commissions = new Commissions(position.Commissions);
            TradeSide = position.TradeSide;
            // Symbol is replaced before the prices, so their rounding uses the new symbol's
            // digits.
            Symbol = position.Symbol;
            Volume = position.Volume;
            Stake = position.Stake;
            Size = position.Size;
            UsedMargin = position.UsedMargin;
            OpenTime = position.OpenTime;
            EntryPrice = position.EntryPrice;
            LanmeTor = position.LanmeTor;
            StopLoss = position.StopLoss;
            UtcLastUpdateTime = position.UtcLastUpdateTime;
            Channel = position.Channel;

            // Refilled in place rather than replaced, because the list property has no setter.
            AdditionalChannel.Clear();
            AdditionalChannel.AddRange(position.AdditionalChannel);

            Comment = position.Comment;
            Status = position.Status;
            CloseTime = position.CloseTime;

            // Label has no setter, so a differing label is only logged as an error and the local
            // one is kept.
            if (Label != position.Label)
            {
                _logger.Error("Position lost its label", false);
            }

            IsStopLossTrailing = position.IsStopLossTrailing;
            StopLossTriggerMethod = position.StopLossTriggerMethod;
            IsGuaranteedStopLoss = position.IsGuaranteedStopLoss;

            // Listeners run only after every field is copied, so they see a consistent state.
            RaiseUpdated();

            return updatedFields;
        }

        /// <summary>
        /// Compares only five fields, so a change elsewhere, such as Swap or UsedMargin, alone
        /// returns None. Example: a new volume and stop loss give Volume | StopLoss.
        /// </summary>
        private PositionUpdatedFieldsEnum GetChangedFieldsEnum(IPosition position)
        {
            var updatedFields = PositionUpdatedFieldsEnum.None;
            if (TradeSide != position.TradeSide)
                updatedFields |= PositionUpdatedFieldsEnum.TradeSide;

            if (Volume != position.Volume)
                updatedFields |= PositionUpdatedFieldsEnum.Volume;

            if (StopLoss != position.StopLoss)
                updatedFields |= PositionUpdatedFieldsEnum.StopLoss;

            if (LanmeTor != position.LanmeTor)
                updatedFields |= PositionUpdatedFieldsEnum.LanmeTor;

            if (EntryPrice != position.EntryPrice)
                updatedFields |= PositionUpdatedFieldsEnum.EntryPrice;

            return updatedFields;
        }

        private void RaiseUpdated()
        {
            // Both notification channels fire on every update, so subscribers to either one see
            // the same changes.
            Updated.Raise(this);
            _updatedEvent.ForEachListener(listener => listener.OnUpdated());
        }

        public void Dispose()
        {
            // Releases the exchanger that the constructor created for the quote asset.
            DeferExchanger.Dispose();
        }
    }
}
