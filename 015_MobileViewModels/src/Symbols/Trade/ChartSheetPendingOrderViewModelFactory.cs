/*
 * Builds the pending-order view model used on the chart sheet. The class is registered as one
 * shared instance and receives twelve services through its constructor. Each Create call joins the
 * caller's ten per-order contexts with those services in a new SymbolPendingOrderViewModel. All
 * per-order state lives in the contexts passed to Create. The factory itself holds only injected
 * services, so one instance can serve any number of orders, one after another or side by side.
 */
using System;
using Core.Container;
using Mobile.Domain.Connection;
using Mobile.Domain.Context;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Pending;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;
using Mobile.ViewModels.Apps.TradeApp.Orders.Sizes;
using Mobile.ViewModels.Chart.FullScreenChart;
using Mobile.ViewModels.Chart.Tablet;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Controls.SizeControl;
using Mobile.ViewModels.Localization;
using Mobile.ViewModels.Orders.Factories;
using Mobile.ViewModels.Symbols.Status;
using Mobile.ViewModels.Symbols.Trade.PendingOrder;
using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.Symbols.Trade
{
    /// <summary>
    /// Registered as a singleton under the interface, so the container hands every consumer the
    /// same instance. For that reason no field may hold state that belongs to a single order.
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(IChartSheetPendingOrderViewModelFactory))]
    public sealed class ChartSheetPendingOrderViewModelFactory : IChartSheetPendingOrderViewModelFactory
    {
        /// <summary>
        /// The fields below are sorted by name rather than by constructor order. They are never
        /// reassigned after construction and are only forwarded to each view model.
        /// </summary>
        private readonly IBrokerSpecificStringsProvider _brokerSpecificStringsProvider;

        private readonly ICanExecutePendingOrderCalculatorFactory _canExecutePendingOrderCalculatorFactory;
        
        private readonly IEntryPriceViewModelDefaultPriceService _defaultPriceService;

        private readonly IHighlightedChartPriceScrollableItemsRepository _highlightedChartPriceScrollableItemsRepository;

        private readonly IMobileRelayCommandFactory _mobileRelayCommandFactory;

        private readonly IOrderCommandFactory _orderCommandFactory;

        private readonly IOrderPrototypeFactory _orderPrototypeFactory;

        private readonly IServerCommunicator _serverCommunicator;

        private readonly ISizeViewModelFactory _sizeViewModelFactory;

        private readonly ISymbolDefaultSizeService _symbolDefaultSizeService;

        /// <summary>
        /// A delegate rather than a ready value source, because the status source depends on a
        /// symbol context. The view model receives the delegate itself and decides when to call it.
        /// </summary>
        private readonly Func<ISymbolContext, ISymbolStatusValueSource> _symbolStatusContextValueSourceFactory;

        private readonly ITradingCommandService _tradingCommandService;

        /// <summary>
        /// The constructor takes its parameters in a different order from the one Create forwards
        /// them in. It only stores references and does no null checking.
        /// </summary>
        public ChartSheetPendingOrderViewModelFactory(ISizeViewModelFactory sizeViewModelFactory,
                                                      IMobileRelayCommandFactory mobileRelayCommandFactory,
                                                      IBrokerSpecificStringsProvider brokerSpecificStringsProvider, 
                                                      ICanExecutePendingOrderCalculatorFactory canExecutePendingOrderCalculatorFactory,
                                                      IOrderCommandFactory orderCommandFactory, 
                                                      ITradingCommandService tradingCommandService,
                                                      IServerCommunicator serverCommunicator, 
                                                      Func<ISymbolContext, ISymbolStatusValueSource> symbolStatusContextValueSourceFactory, 
                                                      IOrderPrototypeFactory orderPrototypeFactory, 
                                                      IHighlightedChartPriceScrollableItemsRepository highlightedChartPriceScrollableItemsRepository, 
                                                      ISymbolDefaultSizeService symbolDefaultSizeService,
                                                      IEntryPriceViewModelDefaultPriceService defaultPriceService)
        {
            // Every assignment is a plain copy of an injected reference. No service is called
            // during construction.
            _sizeViewModelFactory = sizeViewModelFactory;
            _mobileRelayCommandFactory = mobileRelayCommandFactory;
            _brokerSpecificStringsProvider = brokerSpecificStringsProvider;
            _canExecutePendingOrderCalculatorFactory = canExecutePendingOrderCalculatorFactory;
            _orderCommandFactory = orderCommandFactory;
            _tradingCommandService = tradingCommandService;
            _serverCommunicator = serverCommunicator;
            _symbolStatusContextValueSourceFactory = symbolStatusContextValueSourceFactory;
            _orderPrototypeFactory = orderPrototypeFactory;
            _highlightedChartPriceScrollableItemsRepository = highlightedChartPriceScrollableItemsRepository;
            _symbolDefaultSizeService = symbolDefaultSizeService;
            _defaultPriceService = defaultPriceService;
        }

        /// <summary>
        /// Returns a new view model on every call. If the same context objects are passed to two
        /// calls, the two view models share those contexts and see each other's changes to them.
        /// </summary>
        public ISymbolPendingOrderViewModel Create(IThreadSafeChartContext threadSafeChartContext,
                                                   ISymbolContext symbolContext,
                                                   IContext<TradeSide> tradeSideContext,
                                                   IOrderExpiryContext orderExpiryContext,
                                                   ISizeContext sizeContext,
                                                   IEntryPriceContext entryPriceContext,
                                                   ICommentContext commentContext,
                                                   IStopLimitRangeContext stopLimitRangeContext,
                                                   IStopLossContext stopLossContext,
                                                   ILanmeTorContext lanmeTorContext)
        {
            // The ten caller contexts go first, in the order received, followed by the twelve
            // stored services. The services are passed in the order the
            // SymbolPendingOrderViewModel constructor declares them, which differs from both the
            // field order and this class's constructor order.
            return new SymbolPendingOrderViewModel(threadSafeChartContext,
                                                   symbolContext,
                                                   tradeSideContext,
                                                   orderExpiryContext,
                                                   sizeContext,
                                                   entryPriceContext,
                                                   commentContext,
                                                   stopLimitRangeContext,
                                                   stopLossContext,
                                                   lanmeTorContext,
                                                   _sizeViewModelFactory,
                                                   _mobileRelayCommandFactory,
                                                   _brokerSpecificStringsProvider,
                                                   _canExecutePendingOrderCalculatorFactory,
                                                   _orderCommandFactory,
                                                   _tradingCommandService,
                                                   _serverCommunicator,
                                                   _symbolStatusContextValueSourceFactory,
                                                   _orderPrototypeFactory,
                                                   _highlightedChartPriceScrollableItemsRepository,
                                                   _symbolDefaultSizeService,
                                                   _defaultPriceService);
        }
    }
}
