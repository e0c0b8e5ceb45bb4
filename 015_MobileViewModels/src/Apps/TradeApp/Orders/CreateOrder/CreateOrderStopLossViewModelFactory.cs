/*
 * Builds CreateOrderStopLossViewModel instances for the create-order flow. It is a container
 * singleton that receives eleven services once and keeps them in readonly fields. Each Create call
 * takes the six values that belong to one order (trade side, validator, entry price source,
 * symbol, size and stop loss context) and merges them with the held services into a new view
 * model. The services are shared by every view model it produces, while the per-order contexts are
 * not. Because the view model subscribes to value source events in its constructor, each returned
 * instance should be disposed by whoever owns it.
 */
using System;
using JetBrains.Annotations;
using Mobile.Domain.Account;
using Mobile.Domain.Context;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation.StopLoss;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;
using Core.Container;
using Mobile.ViewModels.Apps.TradeApp.Orders.Protections;
using Mobile.ViewModels.Controls.Base;
using Mobile.ViewModels.Controls.Protection.StopLoss;
using Mobile.ViewModels.Controls.Protections;
using Mobile.ViewModels.PickerPage;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Validation;
using Mobile.ViewModels.ValueSources.Profit;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder;

/// <summary>
/// Registered once under ICreateOrderStopLossViewModelFactory, so every consumer of that interface
/// shares this instance and its services.
/// </summary>
[Export(InstanceKind.Singleton, typeof(ICreateOrderStopLossViewModelFactory))]
public sealed class CreateOrderStopLossViewModelFactory : ICreateOrderStopLossViewModelFactory
{
    /// <summary>
    /// Assigned only in the constructor and never changed, so all view models built here receive
    /// the same service instances; the per-order contexts are never stored in this factory.
    /// </summary>
    private readonly Func<ISymbolContext, IDigitsInfoValueSource> _digitsInfoValueSourceFactory;
    private readonly IEstimatedPriceValueSourceFactory _estimatedPriceValueSourceFactory;
    private readonly IGuaranteedStopLossStateValueSourceFactory _guaranteedStopLossStateValueSourceFactory;
    private readonly IMobileIsGuaranteedStopLossAllowedValueSourceFactory _mobileIsGuaranteedStopLossAllowedValueSourceFactory;
    private readonly IOrderTriggerMethodViewModelsFactory _orderTriggerMethodViewModelsFactory;
    private readonly IPickerNavigationCommandFactory _pickerNavigationCommandFactory;
    private readonly IProfitValuesFactory _profitValuesFactory;
    private readonly IStopLossPipsDefaultValueService _stopLossPipsDefaultValueService;
    private readonly ISymbolContextStopLossStateValueSourceFactory _symbolContextStopLossStateValueSourceFactory;
    private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;
    private readonly IValidationAdapterFactory _validationAdapterFactory;

    /// <summary>
    /// Stores its arguments without null checks; a missing service would only fail once Create
    /// passes it into the view model.
    /// </summary>
    public CreateOrderStopLossViewModelFactory(
        Func<ISymbolContext, IDigitsInfoValueSource> digitsInfoValueSourceFactory,
        IProfitValuesFactory profitValuesFactory,
        IStopLossPipsDefaultValueService stopLossPipsDefaultValueService,
        ITradingAccountInfoRepository tradingAccountInfoRepository,
        IEstimatedPriceValueSourceFactory estimatedPriceValueSourceFactory,
        ISymbolContextStopLossStateValueSourceFactory symbolContextStopLossStateValueSourceFactory,
        IGuaranteedStopLossStateValueSourceFactory guaranteedStopLossStateValueSourceFactory,
        IMobileIsGuaranteedStopLossAllowedValueSourceFactory mobileIsGuaranteedStopLossAllowedValueSourceFactory,
        IPickerNavigationCommandFactory pickerNavigationCommandFactory,
        IOrderTriggerMethodViewModelsFactory orderTriggerMethodViewModelsFactory,
        IValidationAdapterFactory validationAdapterFactory)
    {
        _digitsInfoValueSourceFactory = digitsInfoValueSourceFactory;
        _profitValuesFactory = profitValuesFactory;
        _stopLossPipsDefaultValueService = stopLossPipsDefaultValueService;
        _tradingAccountInfoRepository = tradingAccountInfoRepository;
        _estimatedPriceValueSourceFactory = estimatedPriceValueSourceFactory;
        _symbolContextStopLossStateValueSourceFactory = symbolContextStopLossStateValueSourceFactory;
        _guaranteedStopLossStateValueSourceFactory = guaranteedStopLossStateValueSourceFactory;
        _mobileIsGuaranteedStopLossAllowedValueSourceFactory = mobileIsGuaranteedStopLossAllowedValueSourceFactory;
        _pickerNavigationCommandFactory = pickerNavigationCommandFactory;
        _orderTriggerMethodViewModelsFactory = orderTriggerMethodViewModelsFactory;
        _validationAdapterFactory = validationAdapterFactory;
    }

    /// <summary>
    /// Every call builds an independent view model, so two order screens passing different contexts
    /// do not affect each other, apart from the shared services.
    /// </summary>
    public ICreateOrderStopLossViewModel Create(
        [NotNull] IContext<TradeSide> tradeSideContext,
        [NotNull] ISymbolStopLossViewModelValidator validator,
        [NotNull] IEntryPriceValueSource entryPriceValueSource,
        [NotNull] ISymbolContext symbolContext,
        [NotNull] ISizeContext sizeContext,
        [NotNull] IStopLossContext stopLossContext)
    {
        // Arguments follow the view model constructor's order, which interleaves the per-call
        // values with stored services; when adding a dependency, change both the constructor and
        // this call together.
        return new CreateOrderStopLossViewModel(
            tradeSideContext,
            validator,
            entryPriceValueSource,
            symbolContext,
            _digitsInfoValueSourceFactory,
            sizeContext,
            _profitValuesFactory,
            _stopLossPipsDefaultValueService,
            _tradingAccountInfoRepository,
            _estimatedPriceValueSourceFactory,
            _symbolContextStopLossStateValueSourceFactory,
            _guaranteedStopLossStateValueSourceFactory,
            stopLossContext,
            _mobileIsGuaranteedStopLossAllowedValueSourceFactory,
            _pickerNavigationCommandFactory,
            _orderTriggerMethodViewModelsFactory,
            _validationAdapterFactory
        );
    }
}
