/*
 * Keeps an ordered collection and an id index of pending orders in step. Both are changed only
 * through Add, RemoveWithState, ApplyList and ClearOrders. Incoming trades lists and execution
 * events are not applied directly: each is put into the SymbolResolvingQueue with the symbol ids
 * it needs, and its apply step runs when the queue hands back the resolved symbols. Readiness
 * changes of the communicator switch loading on, or, when the connection is lost, clear the queue
 * and the orders. Updates change the stored instance in place and raise both OrderUpdated and
 * OrderUpdatedEvent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Core.Protobuf.Server.Common;
using Core.Tools.Extensions;
using Core.Tools.Threading;
using Mobile.Domain.Application.Events.Simple;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Connection;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trading.Orders;
using Mobile.Infrastructure.Server.Repositories.Positions;
using Mobile.Infrastructure.Server.Repositories.Trading;
using Mobile.Infrastructure.Server.Translators;

namespace Mobile.Infrastructure.Server.Repositories.Orders
{
    /// <summary>
    /// The trader's pending orders (limit, stop, stop-limit) and the real-time life of every order.
    /// The list comes from the trades-list answer that <see cref="IProtoReadyTradesListProvider"/>
    /// requests when the trading connection is ready; execution events then add accepted pending
    /// orders, update amended ones, and remove filled, cancelled, expired and rejected ones. Market
    /// orders are not stored, but their creation, fill and rejection are raised as well. Messages are
    /// applied in the order they came, each once its symbol is known. A lost connection clears the
    /// list and makes it not ready.
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(IOrderRepository), typeof(IPendingOrderRepository))]
    public sealed class OrderRepository : ReadyStatusProviderBase, IOrderRepository, IPendingOrderRepository
    {
        private readonly IServerCommunicator _serverCommunicator;
        private readonly IProtoReadyTradesListProvider _protoReadyTradesListProvider;
        private readonly IProtoOrderToOrderTranslator _protoOrderToOrderTranslator;
        /// <summary>
        /// Shared by list handling and execution handling, so both kinds of message wait in the
        /// same queue.
        /// </summary>
        private readonly SymbolResolvingQueue _symbolResolvingQueue;
        private readonly RepositoryItemsCollection<IOrder> _orders = new RepositoryItemsCollection<IOrder>(ThreadKind.Main);
        /// <summary>
        /// Index by order id; it holds exactly the orders in _orders, and every add or remove
        /// changes both.
        /// </summary>
        private readonly Dictionary<long, IOrder> _ordersById = new Dictionary<long, IOrder>();
        /// <summary>
        /// Raised with the same arguments as OrderUpdated, for listeners of the simple-event
        /// interface.
        /// </summary>
        private readonly SimpleEvent<OrderUpdatedEventArgs> _orderUpdatedEvent = new SimpleEvent<OrderUpdatedEventArgs>(ThreadKind.Main);
        private bool _isLoading;

        public OrderRepository(
            IServerCommunicator serverCommunicator,
            IProtoReadyTradesListProvider protoReadyTradesListProvider,
            ISymbolRepository symbolRepository,
            IProtoOrderToOrderTranslator protoOrderToOrderTranslator)
            : base(ThreadKind.Main)
        {
            _serverCommunicator = serverCommunicator;
            _protoReadyTradesListProvider = protoReadyTradesListProvider;
            _protoOrderToOrderTranslator = protoOrderToOrderTranslator;
            _symbolResolvingQueue = new SymbolResolvingQueue(symbolRepository);

            _orders.Changed += OnOrdersChanged;
            _protoReadyTradesListProvider.TradesReceived += OnTradesReceived;
            // Registered before the IsReady check, so no execution event after construction is
            // missed.
            _serverCommunicator.RegisterCallback<ProtoExecutionEvent>(OnExecution);
            _serverCommunicator.IsReadyChanged += OnServerCommunicatorIsReadyChanged;

            if (_serverCommunicator.IsReady)
            {
                // The provider asks on every readiness; one that answered before this repository
                // existed may have handed its list to nobody, so the list is asked for again.
                IsLoading = true;
                _serverCommunicator.SendRequest(new ProtoReadyTradesListReq());
            }
        }

        public IEnumerable<IOrder> Orders => _orders;

        public IRepositoryItems<IOrder> Items => _orders;

        public ISimpleEvent<OrderUpdatedEventArgs> OrderUpdatedEvent => _orderUpdatedEvent;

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
        public event Action Cleared;
        public event Action ItemsChanged;
        public event Action<IEnumerable<IOrder>> OrdersAdded;
        public event Action<OrderUpdatedEventArgs> OrderUpdated;
        public event Action<OrderErrorType, IOrder> OrderError;
        public event Action<IOrder> OrderCreated;
        public event Action<OrderCancelledEventArgs> OrderCancelled;
        public event Action<OrderFilledEventArgs> OrderFilled;

        private void OnOrdersChanged()
        {
            ItemsChanged.Raise();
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
            ClearOrders();
        }

        private void ClearOrders()
        {
            // The index is always cleared; Cleared is raised only when the list had orders, so an
            // empty repository stays silent.
            _ordersById.Clear();
            if (_orders.Count == 0)
            {
                return;
            }

            _orders.Clear();
            Cleared.Raise();
        }

        #endregion

        #region list

        private void OnTradesReceived()
        {
            // Orders without trade data carry no symbol id and are dropped before queuing.
            var protoOrders = _protoReadyTradesListProvider.GetAndClearProtoOrders()
                .Where(o => o.TradeData != null)
                .ToList();
            // The apply step waits until every symbol of the list is resolved, then runs ApplyList
            // with the captured list.
            _symbolResolvingQueue.Enqueue(protoOrders.Select(o => o.TradeData.SymbolId), symbols => ApplyList(protoOrders, symbols));
        }

        /// <summary>
        /// The list replaces what is stored: orders still pending keep their instance and take the
        /// new state, new ones are added, the others removed.
        /// </summary>
        private void ApplyList(IReadOnlyCollection<ProtoOrder> protoOrders, IReadOnlyDictionary<long, ISymbol> symbols)
        {
            var received = new HashSet<long>();
            var added = new List<IOrder>();
            foreach (var protoOrder in protoOrders)
            {
                // An order whose symbol did not resolve is neither added nor marked received, so a
                // stored order with that id is removed below as gone. For example, stored ids 7
                // and 8 and a list of 7 and 8 in which the symbol of 8 fails leave only 7.
                if (!symbols.TryGetValue(protoOrder.TradeData.SymbolId, out var symbol))
                {
                    continue;
                }

                received.Add(protoOrder.OrderId);
                var order = _protoOrderToOrderTranslator.Translate(protoOrder, symbol);
                if (_ordersById.TryGetValue(order.Id, out var existing))
                {
                    // A known order keeps its instance and raises an update, not OrdersAdded.
                    Update(existing, order, OrderUpdateType.Update);
                }
                else
                {
                    _ordersById[order.Id] = order;
                    added.Add(order);
                }
            }

            // Computed before the new orders are appended, so only orders stored earlier can be
            // gone; no cancel event is raised for them.
            var gone = _orders.Where(o => !received.Contains(o.Id)).ToList();
            foreach (var order in gone)
            {
                _ordersById.Remove(order.Id);
            }

            _orders.RemoveRange(gone);
            if (added.Count > 0)
            {
                _orders.AddRange(added);
                OrdersAdded.Raise(added);
            }

            // An empty list also ends loading and makes the repository ready.
            IsLoading = false;
            IsReady = true;
        }

        #endregion

        #region execution events

        private void OnExecution(ProtoExecutionEvent executionEvent, string clientMessageId)
        {
            var protoOrder = executionEvent.Order;
            // Events with no order or no trade data are skipped.
            if (protoOrder?.TradeData == null)
            {
                return;
            }

            // If the symbol does not resolve, the event is dropped.
            _symbolResolvingQueue.Enqueue(new[] { protoOrder.TradeData.SymbolId }, symbols =>
            {
                if (symbols.TryGetValue(protoOrder.TradeData.SymbolId, out var symbol))
                {
                    ApplyExecution(executionEvent, _protoOrderToOrderTranslator.Translate(protoOrder, symbol));
                }
            });
        }

        private void ApplyExecution(ProtoExecutionEvent executionEvent, IOrder order)
        {
            // existing stays null for an order that was never stored, such as a market order.
            _ordersById.TryGetValue(order.Id, out var existing);
            switch (executionEvent.ExecutionType)
            {
                case ProtoExecutionType.ORDER_ACCEPTED:
                    // An accepted order that is already stored is treated as an update and raises
                    // no OrderCreated.
                    if (existing != null)
                    {
                        Update(existing, order, OrderUpdateType.Update);
                        return;
                    }

                    // Only pending types are stored; a market order is announced through
                    // OrderCreated but not kept.
                    if (ProtoOrderToOrderTranslator.IsPendingType(executionEvent.Order.OrderType))
                    {
                        Add(order);
                    }

                    // Raised after Add, so listeners find a pending order already in the list.
                    OrderCreated.Raise(order);
                    return;

                case ProtoExecutionType.ORDER_REPLACED:
                    // A replace for an unknown order changes nothing and raises nothing.
                    if (existing != null)
                    {
                        Update(existing, order, OrderUpdateType.Update);
                    }

                    return;

                case ProtoExecutionType.ORDER_PARTIAL_FILL:
                    if (existing != null)
                    {
                        Update(existing, order, OrderUpdateType.PartialFill);
                    }

                    // The order stays listed. The event carries the stored instance when there is
                    // one, and true for a partial fill, while a full fill below passes false.
                    OrderFilled.Raise(new OrderFilledEventArgs(existing ?? order, true));
                    return;

                case ProtoExecutionType.ORDER_FILLED:
                    // Filled, cancelled, expired and rejected orders leave the list through
                    // RemoveWithState before their event is raised.
                    OrderFilled.Raise(new OrderFilledEventArgs(RemoveWithState(existing, order), false));
                    return;

                case ProtoExecutionType.ORDER_CANCELLED:
                    OrderCancelled.Raise(new OrderCancelledEventArgs(RemoveWithState(existing, order), PendingOrderCancellationReason.Cancelled));
                    return;

                case ProtoExecutionType.ORDER_EXPIRED:
                    OrderCancelled.Raise(new OrderCancelledEventArgs(RemoveWithState(existing, order), PendingOrderCancellationReason.Expired));
                    return;

                case ProtoExecutionType.ORDER_REJECTED:
                    var rejected = RemoveWithState(existing, order);
                    // A rejection raises OrderError first, then OrderCancelled with the reason
                    // Rejected, both with the same order.
                    OrderError.Raise(ToErrorType(executionEvent.ErrorCode), rejected);
                    OrderCancelled.Raise(new OrderCancelledEventArgs(rejected, PendingOrderCancellationReason.Rejected));
                    return;
            }
        }

        private void Add(IOrder order)
        {
            // Add is called only after existing was found null, so the index entry is new.
            _ordersById[order.Id] = order;
            _orders.Add(order);
            OrdersAdded.Raise(new[] { order });
        }

        private void Update(IOrder existing, IOrder newer, OrderUpdateType updateType)
        {
            // The stored instance takes the newer state, so code holding it sees the change; newer
            // only carries the state.
            existing.UpdateFrom(newer);
            var args = new OrderUpdatedEventArgs(existing, updateType);
            OrderUpdated.Raise(args);
            _orderUpdatedEvent.Raise(args);
        }

        /// <summary>
        /// A stored order takes its final state and leaves the list; an order that was never stored
        /// (a market order) is passed on as it came.
        /// </summary>
        private IOrder RemoveWithState(IOrder existing, IOrder newer)
        {
            if (existing == null)
            {
                return newer;
            }

            existing.UpdateFrom(newer);
            _ordersById.Remove(existing.Id);
            _orders.Remove(existing);
            return existing;
        }

        /// <summary>
        /// The error code is parsed as an enum member name. Only NOT_ENOUGH_MONEY maps to
        /// TradeNoMoney, while null, an unknown code or any other code gives Unknown.
        /// </summary>
        private static OrderErrorType ToErrorType(string errorCode) =>
            Enum.TryParse<ProtoCSErrorCode>(errorCode, out var code) && code == ProtoCSErrorCode.NOT_ENOUGH_MONEY
                ? OrderErrorType.TradeNoMoney
                : OrderErrorType.Unknown;

        #endregion

        /// <summary>
        /// Detaches from every source and clears the queue and the orders, raising Cleared if any
        /// orders were stored.
        /// </summary>
        public void Dispose()
        {
            _orders.Changed -= OnOrdersChanged;
            _protoReadyTradesListProvider.TradesReceived -= OnTradesReceived;
            _serverCommunicator.UnregisterCallback<ProtoExecutionEvent>(OnExecution);
            _serverCommunicator.IsReadyChanged -= OnServerCommunicatorIsReadyChanged;
            _symbolResolvingQueue.Clear();
            ClearOrders();
        }
    }
}
