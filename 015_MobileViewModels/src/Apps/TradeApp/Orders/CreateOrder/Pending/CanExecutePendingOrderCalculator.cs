/*
 * Decides whether a pending limit or stop order form may be submitted, by running a chain of
 * validators and checks over the current values of the per-form contexts. The constructor stores
 * the contexts and shared services, and it uses the supplied factories to build validators bound
 * to this form's symbol, trade side and entry price. CanPlaceOrder reads every context again on
 * each call, so its answer follows the latest input. PendingOrderType chooses between the limit
 * and stop strategies and decides whether slippage is checked, so callers set it before asking.
 * Dispose releases the validators that the stop-loss and LanmeTor factories created.
 */
using System;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Context;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trade;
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
    public class CanExecutePendingOrderCalculator : ICanExecutePendingOrderCalculator, IDisposable
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(CanExecutePendingOrderCalculator));
        private readonly IEntryPriceContext _entryPriceContext;
        private readonly IEntryPriceValidator _entryPriceValidator;
        private readonly INewLimitOrderStrategy _newLimitOrderStrategy;
        private readonly INewStopOrderStrategy _newStopOrderStrategy;
        private readonly IOrderExpiryContext _orderExpiryContext;
        private readonly IPendingOrderExpiryValidator _pendingOrderExpiryValidator;
        private readonly ISizeContext _sizeContext;
        private readonly ISizeValidator _sizeValidator;
        private readonly ISlippageInPipsValidator _slippageInPipsValidator;
        private readonly IStopLimitRangeContext _stopLimitRangeContext;
        private readonly IStopLossContext _stopLossContext;
        private readonly ISymbolContext _symbolContext;
        private readonly ISymbolStatusValueSource _symbolStatusContextValueSource;
        private readonly ISymbolStopLossValidator _symbolStopLossValidator;
        private readonly ISymbolLanmeTorValidator _symbolLanmeTorValidator;
        private readonly ILanmeTorContext _lanmeTorContext;
        private readonly IContext<TradeSide> _tradeSideContext;
        private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;


        /// <summary>
        /// The first nine parameters are the per-form contexts. The rest are services and
        /// factories, which the singleton factory in the next file passes to every calculator it
        /// builds.
        /// </summary>
        public CanExecutePendingOrderCalculator(
            ISymbolContext symbolContext,
            IContext<TradeSide> tradeSideContext,
            ISizeContext sizeContext,
            IEntryPriceContext entryPriceContext,
            IStopLossContext stopLossContext,
            ILanmeTorContext lanmeTorContext,
            IOrderExpiryContext orderExpiryContext,
            IStopLimitRangeContext stopLimitRangeContext,
            ISymbolStatusValueSource symbolStatusContextValueSource,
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
            _symbolContext = symbolContext;
            _tradeSideContext = tradeSideContext;
            _sizeContext = sizeContext;
            _entryPriceContext = entryPriceContext;
            _stopLossContext = stopLossContext;
            _lanmeTorContext = lanmeTorContext;
            _orderExpiryContext = orderExpiryContext;
            _stopLimitRangeContext = stopLimitRangeContext;
            _symbolStatusContextValueSource = symbolStatusContextValueSource;
            _newLimitOrderStrategy = newLimitOrderStrategy;
            _newStopOrderStrategy = newStopOrderStrategy;
            _tradingAccountInfoRepository = tradingAccountInfoRepository;
            _pendingOrderExpiryValidator = pendingOrderExpiryValidator;
            _sizeValidator = sizeValidator;

            // These validators are built here rather than injected because each one must be bound
            // to this form's own symbol, side and entry price contexts.
            _entryPriceValidator = entryPriceValidatorFactory(_symbolContext, _tradeSideContext);
            _symbolStopLossValidator = symbolStopLossValidatorFactory.CreateNewPendingOrderValidator(_symbolContext, _tradeSideContext, _entryPriceContext);
            _symbolLanmeTorValidator = symbolLanmeTorValidatorFactory.CreateValidatorForPendingOrder(_symbolContext, _tradeSideContext, _entryPriceContext);
            // The point size validator is created for this symbol only so that it can be handed to
            // the slippage validator. No field keeps it.
            _slippageInPipsValidator = slippageInPipsValidatorFactory(symbolContext, pointSizeValidatorFactory(_symbolContext));
        }

        /// <summary>
        /// A Limit type picks the limit strategy and any other type picks the stop strategy. The
        /// cast gives both branches of the conditional the same type.
        /// </summary>
        private INewOrderStrategy CurrentStrategy
        {
            get
            {
                return PendingOrderType == PendingOrderType.Limit ? (INewOrderStrategy)_newLimitOrderStrategy : _newStopOrderStrategy;
            }
        }

        /// <summary>
        /// An account that is not limited risk always passes. A limited-risk account passes only
        /// when the current symbol allows a guaranteed stop loss.
        /// </summary>
        private bool IsTradingAllowedForLimitedRiskAccount =>
            !_tradingAccountInfoRepository.TradingAccountInfo.IsLimitedRisk || _symbolContext.Value.IsGuaranteedStopLossAllowed;

        /// <summary>
        /// Set by the owner of the form. It is read on each CanPlaceOrder call, both to pick the
        /// strategy and to decide whether the slippage check runs.
        /// </summary>
        public PendingOrderType PendingOrderType { get; set; }

        public bool CanPlaceOrder()
        {
            _logger.Info($"{nameof(CanPlaceOrder)}: SymbolName {_symbolContext.Value.Name}, IsEnabled:{_symbolContext.Value.IsEnabled}");

            // The && chain stops at the first failure, so validators after a failing one are not
            // called. Expiry readiness comes first. Each Validate call returns null when the input
            // passes. The slippage check applies only to Stop orders. After that come the symbol
            // status permission for this side, the strategy's buy or sell check, and the
            // limited-risk rule.
            return _pendingOrderExpiryValidator.IsReady &&
                   _sizeValidator.Validate(_sizeContext.Value.Value, GetSizeConstraints()) == null &&
                   _entryPriceValidator.ValidatePrice(_entryPriceContext.Value.Value, PendingOrderType) == null &&
                   _symbolStopLossValidator.Validate(_stopLossContext.IsEnabled, _stopLossContext.PipsValue, _stopLossContext.IsGuaranteed) == null &&
                   _symbolLanmeTorValidator.Validate(_lanmeTorContext.IsEnabled, _lanmeTorContext.PipsValue) == null &&
                   _pendingOrderExpiryValidator.ValidateDate(_orderExpiryContext.IsEnabled, _orderExpiryContext.ExpiryDateTime.Date) == null &&
                   _pendingOrderExpiryValidator.ValidateTime(_orderExpiryContext.IsEnabled, _orderExpiryContext.ExpiryDateTime.Date, _orderExpiryContext.ExpiryDateTime.TimeOfDay) == null &&
                   (
                       PendingOrderType != PendingOrderType.Stop ||
                       _slippageInPipsValidator.SlippageInPipsIsValid(_stopLimitRangeContext.Value, _entryPriceContext.Value.Value, _symbolContext.Value.DigitsInfo) == null
                   ) &&
                   _symbolStatusContextValueSource.Value.IsPendingOrderCreationAllowed(_tradeSideContext.Value) &&
                   (
                       _tradeSideContext.Value == TradeSide.Buy ? CanBuy() : CanSell()
                   ) && IsTradingAllowedForLimitedRiskAccount;
        }

        /// <summary>
        /// Volume sizes use the symbol's units constraints and Stake sizes use its stake
        /// constraints. Any other size kind gives null, which is then passed to the size validator
        /// as is.
        /// </summary>
        private ISizeConstraints GetSizeConstraints()
        {
            switch (_sizeContext.Value.Kind)
            {
                case DomainSizeKind.Volume:
                    return _symbolContext.Value.UnitsConstraints;
                case DomainSizeKind.Stake:
                    return _symbolContext.Value.StakeConstraints;
                default:
                    return null;
            }
        }

        /// <summary>
        /// If there is no entry price, the result is false and the strategy is never called, so the
        /// strategy always receives a concrete price.
        /// </summary>
        private bool CanSell()
        {
            return _entryPriceContext.Value.Value.HasValue && CurrentStrategy.CanSell(_symbolContext.Value, _entryPriceContext.Value.Value.Value);
        }

        /// <summary>
        /// Same as CanSell but for the buy side: a missing entry price gives false.
        /// </summary>
        private bool CanBuy()
        {
            return _entryPriceContext.Value.Value.HasValue && CurrentStrategy.CanBuy(_symbolContext.Value, _entryPriceContext.Value.Value.Value);
        }

        /// <summary>
        /// Releases only the two validators that were made through the stop-loss and LanmeTor
        /// factories in the constructor.
        /// </summary>
        public void Dispose()
        {
            _symbolStopLossValidator.Dispose();
            _symbolLanmeTorValidator.Dispose();
        }
    }
}
