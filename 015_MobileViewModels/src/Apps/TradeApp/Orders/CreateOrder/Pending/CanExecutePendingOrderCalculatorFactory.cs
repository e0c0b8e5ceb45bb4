/*
 * Creates pending-order calculators as a container singleton. It holds the services and validator
 * factories that every calculator shares, and it takes the per-form contexts as arguments to
 * Create. Each Create call returns a new calculator that joins the shared pieces with the contexts
 * of one order form. That calculator builds its own symbol-bound validators, and calling its
 * Dispose releases some of them. The factory keeps no per-form state, so the same instance can
 * serve any number of forms.
 */
using System;
using Core.Container;
using Mobile.Domain.Account;
using Mobile.Domain.Context;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation.StopLoss;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation.LanmeTor;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;
using Mobile.ViewModels.Controls.Base.MarketRange;
using Mobile.ViewModels.Controls.SizeControl;
using Mobile.ViewModels.Orders.Create.Pending.Strategies;
using Mobile.ViewModels.Symbols.Status;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Pending
{
    /// <summary>
    /// Registered as a singleton for the factory interface, so every consumer gets this one
    /// instance and the same shared dependencies.
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(ICanExecutePendingOrderCalculatorFactory))]
    public class CanExecutePendingOrderCalculatorFactory : ICanExecutePendingOrderCalculatorFactory
    {
        private readonly Func<ISymbolContext, IContext<TradeSide>, IEntryPriceValidator> _entryPriceValidatorFactory;
        private readonly INewLimitOrderStrategy _newLimitOrderStrategy;
        private readonly INewStopOrderStrategy _newStopOrderStrategy;
        private readonly IPendingOrderExpiryValidator _pendingOrderExpiryValidator;
        private readonly Func<ISymbolContext, IPointSizeValidator> _pointSizeValidatorFactory;
        private readonly ISizeValidator _sizeValidator;
        private readonly Func<ISymbolContext, IPointSizeValidator, ISlippageInPipsValidator> _slippageInPipsValidatorFactory;
        private readonly ISymbolStopLossValidatorFactory _symbolStopLossValidatorFactory;
        private readonly ISymbolLanmeTorValidatorFactory _symbolLanmeTorValidatorFactory;
        private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;

        /// <summary>
        /// The dependencies are stored as received. The factory delegates are only invoked later,
        /// inside each calculator's constructor, never here.
        /// </summary>
        public CanExecutePendingOrderCalculatorFactory(
            INewLimitOrderStrategy newLimitOrderStrategy,
            INewStopOrderStrategy newStopOrderStrategy,
            ITradingAccountInfoRepository tradingAccountInfoRepository,
            Func<ISymbolContext, IContext<TradeSide>, IEntryPriceValidator> entryPriceValidatorFactory,
            ISymbolStopLossValidatorFactory symbolStopLossValidatorFactory,
            ISymbolLanmeTorValidatorFactory symbolLanmeTorValidatorFactory,
            IPendingOrderExpiryValidator pendingOrderExpiryValidator,
            ISizeValidator sizeValidator,
            Func<ISymbolContext, IPointSizeValidator> pointSizeValidatorFactory,
            Func<ISymbolContext, IPointSizeValidator, ISlippageInPipsValidator> slippageInPipsValidatorFactory)
        {
            _newLimitOrderStrategy = newLimitOrderStrategy;
            _newStopOrderStrategy = newStopOrderStrategy;
            _tradingAccountInfoRepository = tradingAccountInfoRepository;
            _entryPriceValidatorFactory = entryPriceValidatorFactory;
            _symbolStopLossValidatorFactory = symbolStopLossValidatorFactory;
            _symbolLanmeTorValidatorFactory = symbolLanmeTorValidatorFactory;
            _pendingOrderExpiryValidator = pendingOrderExpiryValidator;
            _sizeValidator = sizeValidator;
            _pointSizeValidatorFactory = pointSizeValidatorFactory;
            _slippageInPipsValidatorFactory = slippageInPipsValidatorFactory;
        }

        /// <summary>
        /// The arguments are forwarded in the order the calculator's constructor expects: the
        /// per-form contexts first, then the shared services and factories. Adding a constructor
        /// parameter means updating this call in step.
        /// </summary>
        public ICanExecutePendingOrderCalculator Create(ISymbolContext symbolContext, IContext<TradeSide> tradeSideContext, ISizeContext sizeContext, IEntryPriceContext entryPriceContext, IStopLossContext stopLossContext, ILanmeTorContext lanmeTorContext, IOrderExpiryContext orderExpiryContext, IStopLimitRangeContext stopLimitRangeContext, ISymbolStatusValueSource symbolStatusContextValueSource)
        {
            return new CanExecutePendingOrderCalculator(symbolContext, tradeSideContext, sizeContext, entryPriceContext, stopLossContext, lanmeTorContext, orderExpiryContext, stopLimitRangeContext, symbolStatusContextValueSource, _newLimitOrderStrategy, _newStopOrderStrategy, _tradingAccountInfoRepository, _entryPriceValidatorFactory, _symbolStopLossValidatorFactory, _symbolLanmeTorValidatorFactory, _pendingOrderExpiryValidator, _sizeValidator, _pointSizeValidatorFactory, _slippageInPipsValidatorFactory);
        }
    }
}
