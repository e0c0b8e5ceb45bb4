/*
 * Validates the LanmeTor fields of a position-modification view model. PipsValue is checked
 * against a minimum distance, and Price against a limit that depends on the trade side. Both
 * checks are skipped while the view model is disabled. The two value sources are created once in
 * the constructor, and their Invalidated events call RaiseRulesChanged so the rules are
 * re-evaluated when the distance or limit changes. Dispose unhooks and disposes both sources.
 */
using System;
using Core.Tools.Timers.DeferredEvent;
using Mobile.Domain.Context;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation.LanmeTor;
using Mobile.ViewModels.Controls.Protections.PriceLimitValueSource;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Controls.Protections;

public class ModifyPositionLanmeTorViewModelValidator : ThrottledRulesChangedViewModelValidator<IModifyPositionLanmeTorViewModel>, IModifyPositionLanmeTorViewModelValidator
{
    private readonly IMinLanmeTorPipsValueValidator _minLanmeTorPipsValueValidator;
    private readonly IPositionContext _positionContext;
    private readonly ILanmeTorBuySellPriceValidator _lanmeTorBuySellPriceValidator;
    private readonly IValueSourcePerDependency<decimal?> _lanmeTorPriceDistanceValueSource;
    private readonly IPriceLimitValueSource _lanmeTorPriceLimitValueSource;

    public ModifyPositionLanmeTorViewModelValidator(IPositionContext positionContext,
                                                      IDeferredEventsFactory deferredEventsFactory,
                                                      IMinLanmeTorPipsValueValidator minLanmeTorPipsValueValidator,
                                                      ILanmeTorBuySellPriceValidator lanmeTorBuySellPriceValidator,
                                                      Func<IPriceLimitValueSource> lanmeTorPriceLimitValueSourceFactory,
                                                      Func<IValueSourcePerDependency<decimal?>> lanmeTorPriceDistanceValueSourceFactory) : base(deferredEventsFactory)
    {
        _positionContext = positionContext;
        _minLanmeTorPipsValueValidator = minLanmeTorPipsValueValidator;
        _lanmeTorBuySellPriceValidator = lanmeTorBuySellPriceValidator;
        // Dispose disposes whatever these two factories return, so the resulting value sources are
        // owned by this validator.
        _lanmeTorPriceLimitValueSource = lanmeTorPriceLimitValueSourceFactory();
        _lanmeTorPriceDistanceValueSource = lanmeTorPriceDistanceValueSourceFactory();

        _lanmeTorPriceDistanceValueSource.Invalidated += Invalidate;
        _lanmeTorPriceLimitValueSource.Invalidated += Invalidate;

        AddRule(nameof(IModifyPositionLanmeTorViewModel.PipsValue), ValidatePips);
        AddRule(nameof(IModifyPositionLanmeTorViewModel.Price), ValidatePrice);
        // Both rules read IsEnabled, which is why it is registered alongside the two validated
        // properties.
        AddDependentProperty(nameof(IModifyPositionLanmeTorViewModel.IsEnabled));
    }

    private void Invalidate()
    {
        RaiseRulesChanged();
    }

    private string ValidatePrice(IModifyPositionLanmeTorViewModel viewModel)
    {
        if (!viewModel.IsEnabled)
            return null;

        // The side comes from the position itself, not from a trade-side context. The limit is the
        // current value of the LanmeTor price limit source.
        return _lanmeTorBuySellPriceValidator.GetErrorOrNull(_positionContext.Value.TradeSide,
                                                               viewModel.Price,
                                                               _lanmeTorPriceLimitValueSource.Value);
    }

    private string ValidatePips(IModifyPositionLanmeTorViewModel viewModel)
    {
        if (!viewModel.IsEnabled)
            return null;

        // The current distance is read twice, once to decide whether there is an error and once to
        // build the message. Both reads go to the value source.
        if (_minLanmeTorPipsValueValidator.HasError(viewModel.PipsValue, _lanmeTorPriceDistanceValueSource.Value))
            return _minLanmeTorPipsValueValidator.GetErrorMessage(_lanmeTorPriceDistanceValueSource.Value);

        return null;
    }

    public override void Dispose()
    {
        // The validator unsubscribes before disposing the sources, so an Invalidated event raised
        // during their disposal cannot reach RaiseRulesChanged. Base disposal runs last.
        _lanmeTorPriceDistanceValueSource.Invalidated -= Invalidate;
        _lanmeTorPriceLimitValueSource.Invalidated -= Invalidate;

        _lanmeTorPriceDistanceValueSource.Dispose();
        _lanmeTorPriceLimitValueSource.Dispose();

        base.Dispose();
    }
}
