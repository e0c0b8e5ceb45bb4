/*
 * Keeps the open positions in a collection, with an id index and a map from position id to the
 * order that opened it. Trades lists, execution events, margin events and trailing stop loss
 * events all pass through one SymbolResolvingQueue, so each apply step runs in the queue's order
 * once its symbols resolve. A position leaving the repository is removed from the index, the order
 * map and the collection, and is then disposed. An update copies the newer state into the stored
 * instance and disposes the newer one. Closing raises an update event, a close event and, for
 * protection orders, a stop loss or LanmeTor event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Core.Protobuf.Common.Extensions;
using Core.Protobuf.Server.Common;
using Core.Tools.Extensions;
using Core.Tools.Threading;
using Core.Tools.Time;
using Mobile.Domain.Application.Events.Simple;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Connection;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Trade;
using Mobile.Domain.Trading.Positions;
using Mobile.Infrastructure.Server.Extensions;
using Mobile.Infrastructure.Server.Repositories.Trading;
using Mobile.Infrastructure.Server.Translators;

namespace Mobile.Infrastructure.Server.Repositories.Positions
{
    /// <summary>
    /// The trader's open positions. The list comes from the trades-list answer that
    /// <see cref="IProtoReadyTradesListProvider"/> requests when the trading connection is ready;
    /// execution events then open, change and close positions. A position keeps its instance while
    /// it is open, so a newer state is copied into it. Messages are applied in the order they came,
    /// each once its symbol is known. A lost connection clears the list and makes it not ready.
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(IPositionRepository))]
    public sealed class PositionRepository : ReadyStatusProviderBase, IPositionRepository
    {
        private readonly IServerCommunicator _serverCommunicator;
        private readonly IProtoReadyTradesListProvider _protoReadyTradesListProvider;
        private readonly IProtoPositionToPositionTranslator _protoPositionToPositionTranslator;
        private readonly IProtoMarginChangedEventSource _protoMarginChangedEventSource;
        private readonly IProtoTrailingSLChangedEventSource _protoTrailingSLChangedEventSource;
        private readonly SymbolResolvingQueue _symbolResolvingQueue;
        private readonly RepositoryItemsCollection<IPosition> _positions = new RepositoryItemsCollection<IPosition>(ThreadKind.Main);
        /// <summary>
        /// Index by position id; it holds exactly the positions in _positions.
        /// </summary>
        private readonly Dictionary<long, IPosition> _positionsById = new Dictionary<long, IPosition>();
        /// <summary>
        /// Filled only when an execution event opens a position and carries an order; positions
        /// that come from the list have no entry.
        /// </summary>
        private readonly Dictionary<long, long> _openOrderIdsByPositionId = new Dictionary<long, long>();
        private readonly SimpleEvent<PositionUpdatedArgs> _positionUpdatedEvent = new SimpleEvent<PositionUpdatedArgs>(ThreadKind.Main);
        private bool _isLoading;

        public PositionRepository(
            IServerCommunicator serverCommunicator,
            IProtoReadyTradesListProvider protoReadyTradesListProvider,
            ISymbolRepository symbolRepository,
            IProtoPositionToPositionTranslator protoPositionToPositionTranslator,
            IProtoMarginChangedEventSource protoMarginChangedEventSource,
            IProtoTrailingSLChangedEventSource protoTrailingSLChangedEventSource)
            : base(ThreadKind.Main)
        {
            _serverCommunicator = serverCommunicator;
            _protoReadyTradesListProvider = protoReadyTradesListProvider;
            _protoPositionToPositionTranslator = protoPositionToPositionTranslator;
            _protoMarginChangedEventSource = protoMarginChangedEventSource;
            _protoTrailingSLChangedEventSource = protoTrailingSLChangedEventSource;
            _symbolResolvingQueue = new SymbolResolvingQueue(symbolRepository);

            _protoReadyTradesListProvider.TradesReceived += OnTradesReceived;
            _serverCommunicator.RegisterCallback<ProtoExecutionEvent>(OnExecution);
            _serverCommunicator.IsReadyChanged += OnServerCommunicatorIsReadyChanged;
            _protoMarginChangedEventSource.PositionChanged += OnMarginChanged;
            // Each source is started after its handler is attached, so no event is raised before
            // the handler is in place.
            _protoMarginChangedEventSource.Start();
            _protoTrailingSLChangedEventSource.PositionChanged += OnTrailingStopLossChanged;
            _protoTrailingSLChangedEventSource.Start();

            if (_serverCommunicator.IsReady)
            {
                // The provider asks on every readiness; one that answered before this repository
                // existed may have handed its list to nobody, so the list is asked for again.
                IsLoading = true;
                _serverCommunicator.SendRequest(new ProtoReadyTradesListReq());
            }
        }

        public IRepositoryItems<IPosition> Positions => _positions;

        public IRepositoryItems<IPosition> Items => _positions;

        public ISimpleEvent<PositionUpdatedArgs> PositionUpdatedEvent => _positionUpdatedEvent;

        public bool IsLoading
        {
            get => _isLoading;
            private set
            {
                if (_isLoading == value)
                {
                    return;
                }

                _isLoading = value;
                IsLoadingChanged.Raise();
            }
        }

        public event Action IsLoadingChanged;
        public event Action PositionsListReceived;
        public event Action<IPosition> PositionOpened;
        public event Action<IPosition, Quote> PositionClosedByStopLoss;
        public event Action<IPosition, Quote> PositionClosedByLanmeTor;
        public event Action<PositionClosedArgs> PositionClosed;
        public event Action<IReadOnlyCollection<IPosition>> PreviewPositionsAdded;

        public long? GetOpenOrderId(IPosition position)
        {
            // Returns null for a null position or for one with no recorded opening order.
            return position != null && _openOrderIdsByPositionId.TryGetValue(position.Id, out var orderId) ? orderId : null;
        }

        public IPosition GetPositionById(long id)
        {
            return _positionsById.TryGetValue(id, out var position) ? position : null;
        }

        #region connection

        private void OnServerCommunicatorIsReadyChanged()
        {
            if (_serverCommunicator.IsReady)
            {
                // The provider sends the request; its answer ends the loading.
                IsLoading = true;
                return;
            }

            // Disconnected: what was stored belongs to a session that is gone.
            _symbolResolvingQueue.Clear();
            IsLoading = false;
            IsReady = false;
            ClearPositions();
        }

        private void ClearPositions()
        {
            // A copy is taken first, so the positions can still be disposed after the indexes and
            // the collection are emptied; they leave the collection before they are disposed.
            var positions = _positions.ToList();
            _positionsById.Clear();
            _openOrderIdsByPositionId.Clear();
            _positions.Clear();
            foreach (var position in positions)
            {
                position.Dispose();
            }
        }

        #endregion

        #region list

        private void OnTradesReceived()
        {
            // Positions that lack trade data, or that the translator reports closed, are left out
            // of the list.
            var protoPositions = _protoReadyTradesListProvider.GetAndClearProtoPositions()
                .Where(p => p.TradeData != null && !ProtoPositionToPositionTranslator.IsClosed(p))
                .ToList();
            _symbolResolvingQueue.Enqueue(protoPositions.Select(p => p.TradeData.SymbolId), symbols => ApplyList(protoPositions, symbols));
        }

        /// <summary>
        /// The list replaces what is stored: positions still open keep their instance and take the
        /// new state, new ones are added, the others removed.
        /// </summary>
        private void ApplyList(IReadOnlyCollection<ProtoPosition> protoPositions, IReadOnlyDictionary<long, ISymbol> symbols)
        {
            var received = new HashSet<long>();
            var added = new List<IPosition>();
            foreach (var protoPosition in protoPositions)
            {
                // A position whose symbol did not resolve is not marked received, so a stored
                // position with that id is removed below.
                if (!symbols.TryGetValue(protoPosition.TradeData.SymbolId, out var symbol))
                {
                    continue;
                }

                received.Add(protoPosition.PositionId);
                var position = _protoPositionToPositionTranslator.Translate(protoPosition, symbol);
                if (_positionsById.TryGetValue(protoPosition.PositionId, out var existing))
                {
                    // A list update carries no closing deal details.
                    UpdateExisting(existing, position, null);
                }
                else
                {
                    _positionsById[position.Id] = position;
                    added.Add(position);
                }
            }

            var gone = _positions.Where(p => !received.Contains(p.Id)).ToList();
            foreach (var position in gone)
            {
                _positionsById.Remove(position.Id);
                _openOrderIdsByPositionId.Remove(position.Id);
            }

            // Gone positions leave the collection before they are disposed, and they raise no
            // PositionClosed.
            _positions.RemoveRange(gone);
            foreach (var position in gone)
            {
                position.Dispose();
            }

            if (added.Count > 0)
            {
                // PreviewPositionsAdded comes before the positions enter the collection, so its
                // listeners run before the collection changes.
                PreviewPositionsAdded.Raise(added);
                _positions.AddRange(added);
            }

            // Loading ends before PositionsListReceived, and readiness is set last; this also
            // happens when the list is empty.
            IsLoading = false;
            PositionsListReceived.Raise();
            IsReady = true;
        }

        #endregion

        #region execution events

        private void OnExecution(ProtoExecutionEvent executionEvent, string clientMessageId)
        {
            var protoPosition = executionEvent.Position;
            // Events without a position or without trade data are skipped.
            if (protoPosition?.TradeData == null)
            {
                return;
            }

            _symbolResolvingQueue.Enqueue(new[] { protoPosition.TradeData.SymbolId }, symbols =>
            {
                // With no resolved symbol the event is dropped.
                if (symbols.TryGetValue(protoPosition.TradeData.SymbolId, out var symbol))
                {
                    ApplyExecution(executionEvent, clientMessageId, symbol);
                }
            });
        }

        private void ApplyExecution(ProtoExecutionEvent executionEvent, string clientMessageId, ISymbol symbol)
        {
            var protoPosition = executionEvent.Position;
            // Details exist only when the event's deal closed part of a position; otherwise they
            // are null.
            var closingDealDetails = ToClosingDealDetails(executionEvent.Deal, symbol);
            _positionsById.TryGetValue(protoPosition.PositionId, out var existing);

            if (ProtoPositionToPositionTranslator.IsClosed(protoPosition))
            {
                // A close for a position that is not stored is ignored.
                if (existing != null)
                {
                    Close(existing, protoPosition, executionEvent, clientMessageId, closingDealDetails, symbol);
                }

                return;
            }

            // The position is still open, so the event either changes a stored position or opens a
            // new one.
            var position = _protoPositionToPositionTranslator.Translate(protoPosition, symbol);
            if (existing != null)
            {
                UpdateExisting(existing, position, closingDealDetails);
                return;
            }

            _positionsById[position.Id] = position;
            // The opening order id is remembered only when the event carries an order.
            if (executionEvent.Order != null)
            {
                _openOrderIdsByPositionId[position.Id] = executionEvent.Order.OrderId;
            }

            // A new position goes through three steps in order: the preview event, entry into the
            // collection, then PositionOpened.
            PreviewPositionsAdded.Raise(new[] { position });
            _positions.Add(position);
            PositionOpened.Raise(position);
        }

        /// <summary>
        /// Queued behind the execution events, so that it finds the position they opened.
        /// </summary>
        private void OnMarginChanged(string clientMessageId, ProtoMarginChangedEvent marginChangedEvent)
        {
            // An unknown position id makes the step do nothing; used margin is converted with the
            // event's MoneyDigits.
            _symbolResolvingQueue.Enqueue(Array.Empty<long>(), _ =>
                GetPositionById(marginChangedEvent.PositionId)?.UpdateUsedMargin(
                    ProtoMoneyDigitsExtensions.ToMoneyWithPrecision(marginChangedEvent.UsedMargin, marginChangedEvent.MoneyDigits)));
        }

        /// <summary>
        /// A trailing stop loss that the server moved after the price; queued as the margin events are.
        /// </summary>
        private void OnTrailingStopLossChanged(string clientMessageId, ProtoTrailingSLChangedEvent trailingSLChangedEvent)
        {
            _symbolResolvingQueue.Enqueue(Array.Empty<long>(), _ =>
            {
                // Only a stored position is changed; the update event names StopLoss as the
                // changed field and has no closing details.
                if (GetPositionById(trailingSLChangedEvent.PositionId) is { } position)
                {
                    position.UpdateTrailingStopLoss((decimal)trailingSLChangedEvent.StopPrice);
                    _positionUpdatedEvent.Raise(new PositionUpdatedArgs(position, null, PositionUpdatedFieldsEnum.StopLoss));
                }
            });
        }

        private void UpdateExisting(IPosition existing, IPosition newer, IClosingDealDetails closingDealDetails)
        {
            // The server sends no margin with a position; the stored one stays until a margin
            // event changes it.
            newer.UpdateUsedMargin(existing.UsedMargin);
            // Update returns the changed fields; newer is disposed afterwards, because only the
            // stored instance stays.
            var updatedFields = existing.Update(newer);
            newer.Dispose();
            _positionUpdatedEvent.Raise(new PositionUpdatedArgs(existing, closingDealDetails, updatedFields));
        }

        private void Close(IPosition position, ProtoPosition protoPosition, ProtoExecutionEvent executionEvent, string clientMessageId,
            IClosingDealDetails closingDealDetails, ISymbol symbol)
        {
            // The reason and the volume are read before the position leaves the repository.
            var closeReason = GetCloseReason(position, executionEvent);
            var closedVolume = position.Volume;
            var detail = executionEvent.Deal?.ClosePositionDetail;
            // Without a close detail, profit and commission are zero and the swap is the
            // position's own.
            var profit = detail != null ? detail.ToMoneyWithPrecision(detail.Profit) : 0m;
            var commission = detail != null ? detail.ToMoneyWithPrecision(detail.Commission) : 0m;
            var swap = detail != null ? detail.ToMoneyWithPrecision(detail.Swap) : position.Swap;

            // Raised while the position is still listed, so that listeners find it in its aggregate.
            _positionUpdatedEvent.Raise(new PositionUpdatedArgs(position, closingDealDetails));

            // Removed from the index, the order map and the collection before PositionClosed, so
            // its listeners no longer find the position.
            _positionsById.Remove(position.Id);
            _openOrderIdsByPositionId.Remove(position.Id);
            _positions.Remove(position);
            PositionClosed.Raise(new PositionClosedArgs(clientMessageId, position, position.EntryPrice, closedVolume, profit, commission, swap,
                position.Quantity, closingDealDetails, closeReason));

            var deal = executionEvent.Deal;
            // The execution price is used only when the deal has it set; the quote uses the
            // symbol's digits.
            if (deal != null && deal.ShouldSerializeExecutionPrice())
            {
                var closePrice = new Quote(symbol.DigitsInfo, (decimal)deal.ExecutionPrice);
                if (closeReason == PositionCloseReason.StopLoss)
                {
                    PositionClosedByStopLoss.Raise(position, closePrice);
                }
                else if (closeReason == PositionCloseReason.LanmeTor)
                {
                    PositionClosedByLanmeTor.Raise(position, closePrice);
                }
            }

            // Disposed only after every event has been raised with it.
            position.Dispose();
        }

        /// <summary>
        /// A protection order closes at its stop loss or take profit, whichever lies nearer the
        /// price it was executed at.
        /// </summary>
        private static PositionCloseReason GetCloseReason(IPosition position, ProtoExecutionEvent executionEvent)
        {
            var order = executionEvent.Order;
            // No order means a plain close.
            if (order == null)
            {
                return PositionCloseReason.Closed;
            }

            // A stop out wins over the order type.
            if (order.ShouldSerializeIsStopOut() && order.IsStopOut)
            {
                return PositionCloseReason.StopOut;
            }

            if (order.OrderType != ProtoOrderType.STOP_LOSS_TAKE_PROFIT)
            {
                return PositionCloseReason.Closed;
            }

            // The price comes from the order when the order has it set, else from the deal, else
            // zero.
            var executionPrice = order.ShouldSerializeExecutionPrice()
                ? (decimal)order.ExecutionPrice
                : executionEvent.Deal != null ? (decimal)executionEvent.Deal.ExecutionPrice : 0m;
            var stopLoss = position.StopLoss;
            var lanmeTor = position.LanmeTor;
            if (stopLoss.HasValue && lanmeTor.HasValue)
            {
                // With both levels set, the nearer one wins and a tie goes to stop loss. For
                // example, an execution at 1.1050 with stop loss 1.1000 and LanmeTor 1.1060 gives
                // distances 0.0050 and 0.0010, so the reason is LanmeTor.
                return Math.Abs(executionPrice - stopLoss.Value) <= Math.Abs(executionPrice - lanmeTor.Value)
                    ? PositionCloseReason.StopLoss
                    : PositionCloseReason.LanmeTor;
            }

            if (stopLoss.HasValue)
            {
                return PositionCloseReason.StopLoss;
            }

            // With one level set, that level is the reason; with none, the close is plain.
            return lanmeTor.HasValue ? PositionCloseReason.LanmeTor : PositionCloseReason.Closed;
        }

        /// <summary>
        /// Only a deal that closed (part of) a position carries the close detail.
        /// </summary>
        private static IClosingDealDetails ToClosingDealDetails(ProtoDeal deal, ISymbol symbol)
        {
            var detail = deal?.ClosePositionDetail;
            if (detail == null)
            {
                return null;
            }

            decimal Money(long value) => detail.ToMoneyWithPrecision(value);
            // Closed volume is converted with ToMoneyFromCents. A spread-betting deal with a
            // nonzero closed stake is sized by stake, any other deal by volume and the symbol's
            // lot size.
            var closedVolume = detail.ClosedVolume.ToMoneyFromCents();
            var closedSize = deal.SpreadBetting && detail.ClosedStake != 0
                ? Size.FromStake(detail.ClosedStake.ToMoneyFromCents())
                : Size.FromVolume(closedVolume, symbol.LotSize);

            // A zero in the offset timestamp, net profit, min equity or max equity means the value
            // is not given. The offset time then falls back to the create time and the equities to
            // null. Net profit falls back to profit plus swap plus commission: for example, 100.00
            // plus -2.00 plus -1.50 gives 96.50.
            return new ClosingDealDetails(
                deal.DealId,
                deal.CreateTimestamp.GetDateTimeFromMilliseconds(),
                detail.OffsetDealTimestamp != 0 ? detail.OffsetDealTimestamp.GetDateTimeFromMilliseconds() : deal.CreateTimestamp.GetDateTimeFromMilliseconds(),
                (decimal)detail.EntryPrice,
                deal.ExecutionTimestamp.GetDateTimeFromMilliseconds(),
                deal.TradeSide.ToTradeSide(),
                new Commissions(Money(detail.Commission), Money(detail.IntroducingBrokerCommission), Money(detail.MirroringCommission), null),
                detail.NetProfit != 0 ? Money(detail.NetProfit) : Money(detail.Profit) + Money(detail.Swap) + Money(detail.Commission),
                null,
                closedSize,
                symbol,
                deal.ShouldSerializeExecutionPrice() ? (decimal)deal.ExecutionPrice : null,
                detail.MinEquity != 0 ? Money(detail.MinEquity) : null,
                detail.MaxEquity != 0 ? Money(detail.MaxEquity) : null);
        }

        #endregion

        /// <summary>
        /// Detaches every handler, resets both event sources, empties the queue and disposes all
        /// stored positions.
        /// </summary>
        public void Dispose()
        {
            _protoReadyTradesListProvider.TradesReceived -= OnTradesReceived;
            _serverCommunicator.UnregisterCallback<ProtoExecutionEvent>(OnExecution);
            _serverCommunicator.IsReadyChanged -= OnServerCommunicatorIsReadyChanged;
            _protoMarginChangedEventSource.PositionChanged -= OnMarginChanged;
            _protoMarginChangedEventSource.Reset();
            _protoTrailingSLChangedEventSource.PositionChanged -= OnTrailingStopLossChanged;
            _protoTrailingSLChangedEventSource.Reset();
            _symbolResolvingQueue.Clear();
            ClearPositions();
        }
    }
}
