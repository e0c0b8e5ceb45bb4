/*
 * Creates the context objects that an order form's view models share. Size, trade side, comment
 * and entry price contexts take their starting value from the caller. The stop-loss and LanmeTor
 * contexts receive the price calculation service, and the order-expiry context receives the user
 * time service. Every method returns a new instance, so state is shared only where a caller passes
 * the same returned object around.
 */
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Protection;
using Mobile.Domain.Sizes;
using Mobile.Domain.Time;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading;
using Mobile.ViewModels.Apps.TradeApp.Orders;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;

namespace Mobile.ViewModels.Symbols.Trade
{
    /// <summary>
    /// Shared singleton; it keeps just the two injected services and no per-order state.
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(IContextFactory))]
    public sealed class ContextFactory : IContextFactory
    {
        private readonly IPriceCalculationService _priceCalculationService;

        private readonly IUserTimeService _userTimeService;

        public ContextFactory(IPriceCalculationService priceCalculationService, IUserTimeService userTimeService)
        {
            _priceCalculationService = priceCalculationService;
            _userTimeService = userTimeService;
        }

        /// <summary>
        /// The size and its default-size group are both passed to the context's constructor.
        /// </summary>
        public ISizeContext CreateSizeContext(Size size, DefaultOrderSizeGroup group)
        {
            return new SizeContext(size, group);
        }

        public IContext<TradeSide> CreateTradeSideContext(TradeSide tradeSide)
        {
            return new Context<TradeSide>(tradeSide);
        }

        public ICommentContext CreateCommentContext(string value)
        {
            return new CommentContext(value);
        }

        public IEntryPriceContext CreateEntryPriceContext(EntryPrice value)
        {
            return new EntryPriceContext(value);
        }

        /// <summary>
        /// Takes no starting value; the context gets only the shared price calculation service.
        /// </summary>
        public IStopLossContext CreateStopLossContext()
        {
            return new StopLossContext(_priceCalculationService);
        }

        /// <summary>
        /// Built the same way as the stop-loss context, with the shared price calculation service
        /// and no starting value.
        /// </summary>
        public ILanmeTorContext CreateLanmeTorContext()
        {
            return new LanmeTorContext(_priceCalculationService);
        }

        /// <summary>
        /// Needs no service and no starting value.
        /// </summary>
        public IStopLimitRangeContext CreateStopLimitRangeContext()
        {
            return new StopLimitRangeContext();
        }

        /// <summary>
        /// Receives the user time service rather than a starting value.
        /// </summary>
        public IOrderExpiryContext CreateOrderExpiryContext()
        {
            return new OrderExpiryContext(_userTimeService);
        }

        public IAfterPlaceOrderNavigationActionContext CreateAfterPlaceOrderNavigationActionContext()
        {
            return new AfterPlaceOrderNavigationActionContext();
        }
    }
}
