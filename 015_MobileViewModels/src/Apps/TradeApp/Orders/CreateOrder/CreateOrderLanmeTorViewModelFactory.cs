/*
 * Builds CreateOrderLanmeTorViewModel instances by combining services the container injects once
 * with contexts each order screen supplies per call. Being a singleton, the same five injected
 * services are shared by every view model it produces, while every Create call returns a new view
 * model bound to the caller's own symbol, size, side, LanmeTor context, validator and entry price.
 */
using System;
using JetBrains.Annotations;
using Mobile.Domain.Context;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation.LanmeTor;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;
using Core.Container;
using Mobile.ViewModels.Apps.TradeApp.Orders.Protections;
using Mobile.ViewModels.Controls.Base;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Validation;
using Mobile.ViewModels.ValueSources.Profit;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder;

/// <summary>
/// Registered as a singleton under ICreateOrderLanmeTorViewModelFactory, so all consumers of that
/// interface receive this one instance and its held services.
/// </summary>
[Export(InstanceKind.Singleton, typeof(ICreateOrderLanmeTorViewModelFactory))]
public sealed class CreateOrderLanmeTorViewModelFactory : ICreateOrderLanmeTorViewModelFactory
{
    /// <summary>
    /// These five fields are assigned only in the constructor and never change afterwards, so every
    /// view model this factory builds gets the same service instances.
    /// </summary>
    private readonly Func<ISymbolContext, IDigitsInfoValueSource> _digitsInfoValueSourceFactory;
    private readonly IEstimatedPriceValueSourceFactory _estimatedPriceValueSourceFactory;
    private readonly IProfitValuesFactory _profitValuesFactory;
    private readonly ILanmeTorPipsDefaultValueService _lanmeTorPipsDefaultValueService;
    private readonly IValidationAdapterFactory _validationAdapterFactory;

    /// <summary>
    /// Stores the injected services without checks; a null here would surface only when Create
    /// passes it on.
    /// </summary>
    public CreateOrderLanmeTorViewModelFactory(
        ILanmeTorPipsDefaultValueService lanmeTorPipsDefaultValueService,
        Func<ISymbolContext, IDigitsInfoValueSource> digitsInfoValueSourceFactory,
        IProfitValuesFactory profitValuesFactory,
        IEstimatedPriceValueSourceFactory estimatedPriceValueSourceFactory,
        IValidationAdapterFactory validationAdapterFactory)
    {
        _lanmeTorPipsDefaultValueService = lanmeTorPipsDefaultValueService;
        _digitsInfoValueSourceFactory = digitsInfoValueSourceFactory;
        _profitValuesFactory = profitValuesFactory;
        _estimatedPriceValueSourceFactory = estimatedPriceValueSourceFactory;
        _validationAdapterFactory = validationAdapterFactory;
    }

    /// <summary>
    /// The six parameters are the per-order state; the rest comes from fields, so two calls with
    /// different contexts yield independent view models that still share services.
    /// </summary>
    public ICreateOrderLanmeTorViewModel Create(
        [NotNull] ISymbolContext symbolContext,
        [NotNull] ISizeContext sizeContext,
        [NotNull] IContext<TradeSide> tradeSideContext,
        [NotNull] ILanmeTorContext lanmeTorContext,
        [NotNull] ISymbolLanmeTorViewModelValidator validator,
        [NotNull] IEntryPriceValueSource entryPriceValueSource)
    {
        // A new instance is created on every call, with no caching, and the arguments are arranged
        // to match the view model constructor's own order rather than Create's parameter order.
        return new CreateOrderLanmeTorViewModel(
            tradeSideContext,
            validator,
            entryPriceValueSource,
            _lanmeTorPipsDefaultValueService,
            symbolContext,
            _digitsInfoValueSourceFactory,
            sizeContext,
            _profitValuesFactory,
            _estimatedPriceValueSourceFactory,
            lanmeTorContext,
            _validationAdapterFactory
        );
    }
}
