/*
 * Validates the stop loss on the modify-position screen. It registers one rule for PipsValue and
 * one for Price. Each rule returns a localized error string, or null when the value is valid. The
 * rules read minimum distance sources, price limit sources and a worse-GSL check, all built for
 * this symbol and position. Any change in those sources or in the position context raises a
 * rules-changed signal; the throttling belongs to the base class built from the deferred events
 * factory. IsEnabled and IsGuaranteedStopLoss are registered as dependent properties. Dispose
 * removes every handler the constructor added and disposes the sources and the worse-GSL validator
 * that this class created.
 */
using System;
using Core.Tools.Timers.DeferredEvent;
using Mobile.Domain.Context;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.Traders;
using Mobile.Domain.ValueSources;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation.StopLoss;
using Mobile.ViewModels.Controls.Protections.PriceLimitValueSource;
using Mobile.ViewModels.Controls.Protections.Validation.Price;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Controls.Protections
{
    public class ModifyPositionStopLossViewModelValidator
        : ThrottledRulesChangedViewModelValidator<IModifyPositionStopLossViewModel>,
            IModifyPositionStopLossViewModelValidator
    {
        private readonly IPriceLimitValueSource _gslPriceLimitValueSource;

        /// <summary>
        /// Its Value is the minimum distance for a guaranteed stop loss and may be null.
        /// ValidatePips passes it to the pips validator together with the ordinary minimum.
        /// </summary>
        private readonly IValueSourcePerDependency<decimal?>
            _guaranteedStopLossDistanceValueSource;

        private readonly IMinStopLossPipsValueValidator _minStopLossPipsValueValidator;
        private readonly IModifyPositionWorseGslValidator _modifyPositionWorseGslValidator;

        private readonly IPositionContext _positionContext;

        private readonly IStopLossBuySellPriceValidator _stopLossBuySellPriceValidator;

        private readonly IValueSourcePerDependency<decimal?>
            _stopLossDistanceValueSource;

        private readonly IPriceLimitValueSource _stopLossPriceLimitValueSource;

        private readonly IContext<TradeSide> _tradeSideContext;

        public ModifyPositionStopLossViewModelValidator(
            ISymbolContext symbolContext,
            IContext<TradeSide> tradeSideContext,
            IPositionContext positionContext,
            IDeferredEventsFactory deferredEventsFactory,
            IMinStopLossPipsValueValidator minStopLossPipsValueValidator,
            IStopLossBuySellPriceValidator stopLossBuySellPriceValidator,
            IModifyMarketOrderMinDistanceValueSourcesFactory
                modifyMarketOrderMinDistanceValueSourcesFactory,
            IGslPriceLimitValueSourceFactory gslPriceLimitValueSource,
            IStopLossPriceLimitValueSourceFactory stopLossPriceLimitValueSourceFactory,
            Func<IPositionContext, IModifyPositionWorseGslValidator>
                modifyPositionWorseGslValidatorFactory) : base(deferredEventsFactory)
        {
            _tradeSideContext = tradeSideContext;
            _positionContext = positionContext;
            _minStopLossPipsValueValidator = minStopLossPipsValueValidator;
            _stopLossBuySellPriceValidator = stopLossBuySellPriceValidator;

            // Both minimum distance sources are built for the modify-market-order case from the
            // same symbol and position contexts.
            _guaranteedStopLossDistanceValueSource =
                modifyMarketOrderMinDistanceValueSourcesFactory
                    .CreateMinGuaranteedStopLossDistanceValueSource(
                        symbolContext, positionContext);

            _stopLossDistanceValueSource = modifyMarketOrderMinDistanceValueSourcesFactory
                .CreateMinStopLossDistanceValueSource(
                    symbolContext, positionContext);

            // The limit sources take the trade side context rather than the position, so the price
            // limits follow the side held in that context.
            _gslPriceLimitValueSource = gslPriceLimitValueSource.CreateForMarketOrder(
                symbolContext, tradeSideContext);

            _stopLossPriceLimitValueSource =
                stopLossPriceLimitValueSourceFactory.CreateForMarketOrder(
                    symbolContext, tradeSideContext);

            // Built from a delegate for this position context. It is also watched for
            // invalidation, because its verdict can change without any view model property
            // changing.
            _modifyPositionWorseGslValidator =
                modifyPositionWorseGslValidatorFactory(positionContext);

            // Rules are keyed by the interface property names, and each error is attached to the
            // property it belongs to.
            AddRule(nameof(IModifyPositionStopLossViewModel.PipsValue),
                ValidatePips);
            AddRule(nameof(IModifyPositionStopLossViewModel.Price), ValidatePrice);

            AddDependentProperty(nameof(IModifyPositionStopLossViewModel.IsEnabled));
            AddDependentProperty(nameof(IModifyPositionStopLossViewModel.IsGuaranteedStopLoss));

            // Every dependency funnels into Invalidate, so a moved limit or an updated position
            // rechecks values the user has not edited.
            _guaranteedStopLossDistanceValueSource.Invalidated += Invalidate;
            _stopLossDistanceValueSource.Invalidated += Invalidate;
            _gslPriceLimitValueSource.Invalidated += Invalidate;
            _stopLossPriceLimitValueSource.Invalidated += Invalidate;
            _modifyPositionWorseGslValidator.Invalidated += Invalidate;

            _positionContext.PositionUpdated += Invalidate;
            _positionContext.ValueChanged += Invalidate;
        }

        private void Invalidate()
        {
            RaiseRulesChanged();
        }

        /// <summary>
        /// Checks in this order: a disabled control always passes; then a change that worsens a
        /// guaranteed stop loss is rejected; then the price is checked against the GSL limit or the
        /// plain limit, depending on the guaranteed flag.
        /// </summary>
        private string ValidatePrice(IModifyPositionStopLossViewModel viewModel)
        {
            if (!viewModel.IsEnabled)
            {
                return null;
            }

            var position = _positionContext.Value;

            // Compares the position's current side and stop loss with the proposed price and
            // guaranteed flag.
            if (!_modifyPositionWorseGslValidator.IsValid(position.TradeSide,
                    position.StopLoss,
                    viewModel.IsGuaranteedStopLoss, viewModel.Price))
            {
                return MobileStrings
                    .ModifyPosition_NotAllowedToIncreaseRiskForPositionsWithGuaranteedStopLoss;
            }

            // The trade side here comes from the trade side context, while the check above uses
            // the position's own side.
            return _stopLossBuySellPriceValidator.GetErrorOrNull(
                _tradeSideContext.Value, viewModel.IsGuaranteedStopLoss,
                viewModel.Price, _gslPriceLimitValueSource.Value,
                _stopLossPriceLimitValueSource.Value);
        }

        /// <summary>
        /// Uses the same disabled and worse-GSL checks as ValidatePrice, including the Price value.
        /// When a guaranteed stop loss would be worsened, both the pips field and the price field
        /// show the message.
        /// </summary>
        private string ValidatePips(IModifyPositionStopLossViewModel viewModel)
        {
            if (!viewModel.IsEnabled)
            {
                return null;
            }

            var position = _positionContext.Value;

            if (!_modifyPositionWorseGslValidator.IsValid(position.TradeSide,
                    position.StopLoss,
                    viewModel.IsGuaranteedStopLoss, viewModel.Price))
            {
                return MobileStrings
                    .ModifyPosition_NotAllowedToIncreaseRiskForPositionsWithGuaranteedStopLoss;
            }

            // Passes both minimum distances, and the validator chooses between them by the
            // guaranteed flag. Either distance may be null.
            return _minStopLossPipsValueValidator.GetErrorOrNull(
                viewModel.IsGuaranteedStopLoss, viewModel.PipsValue,
                _guaranteedStopLossDistanceValueSource.Value,
                _stopLossDistanceValueSource.Value);
        }

        /// <summary>
        /// Handlers are removed before their sources are disposed. The base class is disposed last.
        /// </summary>
        public override void Dispose()
        {
            _guaranteedStopLossDistanceValueSource.Invalidated -= Invalidate;
            _stopLossDistanceValueSource.Invalidated -= Invalidate;
            _gslPriceLimitValueSource.Invalidated -= Invalidate;
            _stopLossPriceLimitValueSource.Invalidated -= Invalidate;
            _modifyPositionWorseGslValidator.Invalidated -= Invalidate;

            _positionContext.PositionUpdated -= Invalidate;
            _positionContext.ValueChanged -= Invalidate;

            _guaranteedStopLossDistanceValueSource.Dispose();
            _stopLossDistanceValueSource.Dispose();
            _gslPriceLimitValueSource.Dispose();
            _stopLossPriceLimitValueSource.Dispose();
            _modifyPositionWorseGslValidator.Dispose();

            base.Dispose();
        }
    }
}
