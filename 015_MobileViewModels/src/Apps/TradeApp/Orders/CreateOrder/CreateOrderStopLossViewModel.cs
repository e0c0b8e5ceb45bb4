/*
 * Gives the create-order screen a stop loss view model whose enabled and guaranteed flags follow
 * two state value sources inherited from SymbolStopLossViewModel. The constructor subscribes to
 * both sources' Invalidated events and then sets both flags once, so the flags start from the
 * current states and are recomputed on every later invalidation, replacing whatever the user had
 * selected. Dispose detaches both handlers before running the base cleanup.
 */
using Mobile.Domain.Account;
using Mobile.Domain.Context;
using Mobile.Domain.Protection.StopLoss;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation.StopLoss;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;
using Mobile.ViewModels.Apps.TradeApp.Orders.Protections;
using Mobile.ViewModels.Controls.Base;
using Mobile.ViewModels.Controls.Base.StopLoss;
using Mobile.ViewModels.Controls.Protection.StopLoss;
using Mobile.ViewModels.Controls.Protections;
using Mobile.ViewModels.PickerPage;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Validation;
using Mobile.ViewModels.ValueSources.Profit;
using JetBrains.Annotations;
using System;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder;

/// <summary>
/// Only the flag defaults and their event wiring are added here; all other stop loss behaviour
/// comes from the base class.
/// </summary>
public class CreateOrderStopLossViewModel : SymbolStopLossViewModel, ICreateOrderStopLossViewModel
{
    /// <summary>
    /// All seventeen dependencies are passed to the base constructor in the same order they arrive.
    /// </summary>
    public CreateOrderStopLossViewModel(
        [NotNull] IContext<TradeSide> tradeSideContext,
        [NotNull] ISymbolStopLossViewModelValidator validator,
        [NotNull] IEntryPriceValueSource entryPriceValueSource,
        [NotNull] ISymbolContext symbolContext,
        [NotNull] Func<ISymbolContext, IDigitsInfoValueSource> digitsInfoValueSourceFactory,
        [NotNull] ISizeContext sizeContext,
        [NotNull] IProfitValuesFactory profitValuesFactory,
        [NotNull] IStopLossPipsDefaultValueService stopLossPipsDefaultValueService,
        [NotNull] ITradingAccountInfoRepository tradingAccountInfoRepository,
        [NotNull] IEstimatedPriceValueSourceFactory estimatedPriceValueSourceFactory,
        [NotNull] ISymbolContextStopLossStateValueSourceFactory symbolContextStopLossStateValueSourceFactory,
        [NotNull] IGuaranteedStopLossStateValueSourceFactory guaranteedStopLossStateValueSourceFactory,
        [NotNull] IStopLossContext stopLossContext,
        [NotNull] IMobileIsGuaranteedStopLossAllowedValueSourceFactory mobileIsGuaranteedStopLossAllowedValueSourceFactory,
        [NotNull] IPickerNavigationCommandFactory pickerNavigationCommandFactory,
        [NotNull] IOrderTriggerMethodViewModelsFactory orderTriggerMethodViewModelsFactory,
        [NotNull] IValidationAdapterFactory validationAdapterFactory)
        : base(
            tradeSideContext,
            validator,
            entryPriceValueSource,
            symbolContext,
            digitsInfoValueSourceFactory,
            sizeContext,
            profitValuesFactory,
            stopLossPipsDefaultValueService,
            tradingAccountInfoRepository,
            estimatedPriceValueSourceFactory,
            symbolContextStopLossStateValueSourceFactory,
            guaranteedStopLossStateValueSourceFactory,
            stopLossContext,
            mobileIsGuaranteedStopLossAllowedValueSourceFactory,
            pickerNavigationCommandFactory,
            orderTriggerMethodViewModelsFactory,
            validationAdapterFactory
        )
    {
        // Subscribing before setting the defaults means an invalidation raised right after the
        // initial assignment is still caught.
        StopLossStateValueSource.Invalidated += OnStopLossStateInvalidated;
        GuaranteedStopLossStateValueSource.Invalidated += OnGuaranteedStopLossStateInvalidated;

        // The guaranteed flag is set before the enabled flag.
        SetDefaultIsGuaranteedStopLoss();
        SetDefaultIsEnabled();
    }

    /// <summary>
    /// IsEnabled becomes true only when the state is exactly StopLossState.Enabled; any other state
    /// turns it off.
    /// </summary>
    private void SetDefaultIsEnabled()
    {
        IsEnabled = StopLossStateValueSource.Value is StopLossState.Enabled;
    }

    /// <summary>
    /// Recomputes the guaranteed flag from the current guaranteed state value.
    /// </summary>
    private void SetDefaultIsGuaranteedStopLoss()
    {
        IsGuaranteedStopLoss = GuaranteedStopLossStateValueSource.Value is GuaranteedStopLossState.Disabled;
    }

    /// <summary>
    /// Re-applies the default on every invalidation, so a user's manual change of IsEnabled is lost
    /// whenever the state source is invalidated.
    /// </summary>
    private void OnStopLossStateInvalidated()
    {
        SetDefaultIsEnabled();
    }

    /// <summary>
    /// Like OnStopLossStateInvalidated, overwrites the user's guaranteed choice each time.
    /// </summary>
    private void OnGuaranteedStopLossStateInvalidated()
    {
        SetDefaultIsGuaranteedStopLoss();
    }

    /// <summary>
    /// Handlers are removed while the two value sources are still reachable, and only then does the
    /// base class run its own cleanup.
    /// </summary>
    public override void Dispose()
    {
        StopLossStateValueSource.Invalidated -= OnStopLossStateInvalidated;
        GuaranteedStopLossStateValueSource.Invalidated -= OnGuaranteedStopLossStateInvalidated;
        base.Dispose();
    }
}
