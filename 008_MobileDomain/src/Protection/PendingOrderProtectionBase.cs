/*
 * Base for protection attached to a pending order. It takes symbol, side, size and entry price
 * from the order and forwards every order Updated event as its own update. It subscribes in the
 * constructor and unsubscribes only in Dispose, so until Dispose runs the order keeps this object
 * alive and keeps driving its updates.
 */
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trading;
using Mobile.Domain.Trading.Orders;
using Mobile.Domain.Traders;

namespace Mobile.Domain.Protection
{
    public abstract class PendingOrderProtectionBase : ProtectionBase, IPendingOrderProtection
    {
        protected readonly IOrder Order;

        protected PendingOrderProtectionBase(
            IOrder order,
            ITradeCommandFactory tradeCommandFactory,
            ITradingCommandService tradingCommandService,
            IOrderProtectionFactory orderProtectionFactory
        )
            : base(tradeCommandFactory, tradingCommandService)
        {
            OrderProtectionFactory = orderProtectionFactory;
            Order = order;
            Order.Updated += OnOrderUpdated;
        }

        protected IOrderProtectionFactory OrderProtectionFactory { get; }

        public override ISymbol Symbol => Order.Symbol;

        public override TradeSide TradeSide => Order.TradeSide;

        /// <summary>
        /// The size reported is the order's submitted size.
        /// </summary>
        public override Size Size => Order.SubmittedSize;

        public override decimal EntryPrice => Order.EntryPrice;

        private void OnOrderUpdated()
        {
            RaiseUpdated();
        }

        public override void Dispose()
        {
            Order.Updated -= OnOrderUpdated;
        }
    }
}
