/*
 * Lets the create-order flow build a LanmeTor protection view model that behaves exactly like
 * SymbolLanmeTorViewModel, exposed through the ICreateOrderLanmeTorViewModel interface.
 */
using Mobile.Domain.Context;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation.LanmeTor;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;
using Mobile.ViewModels.Apps.TradeApp.Orders.Protections;
using Mobile.ViewModels.Controls.Base;
using Mobile.ViewModels.Controls.Base.LanmeTor;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Validation;
using Mobile.ViewModels.ValueSources.Profit;
using JetBrains.Annotations;
using System;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder;

/// <summary>
/// Adds no members of its own, so everything it does (defaults, validation, profit estimates) is
/// inherited from SymbolLanmeTorViewModel.
/// </summary>
public class CreateOrderLanmeTorViewModel : SymbolLanmeTorViewModel, ICreateOrderLanmeTorViewModel
{
    /// <summary>
    /// Each argument is passed straight to the base constructor, but in a different order:
    /// lanmeTorPipsDefaultValueService is fourth here and eighth in the base call. Callers, such as
    /// CreateOrderLanmeTorViewModelFactory, must follow this signature, not the base one.
    /// </summary>
    public CreateOrderLanmeTorViewModel(
        [NotNull] IContext<TradeSide> tradeSideContext,
        [NotNull] ISymbolLanmeTorViewModelValidator validator,
        [NotNull] IEntryPriceValueSource entryPriceValueSource,
        [NotNull] ILanmeTorPipsDefaultValueService lanmeTorPipsDefaultValueService,
        [NotNull] ISymbolContext symbolContext,
        [NotNull] Func<ISymbolContext, IDigitsInfoValueSource> digitsInfoValueSourceFactory,
        [NotNull] ISizeContext sizeContext,
        [NotNull] IProfitValuesFactory profitValuesFactory,
        [NotNull] IEstimatedPriceValueSourceFactory estimatedPriceValueSourceFactory,
        ILanmeTorContext lanmeTorContext,
        [NotNull] IValidationAdapterFactory validationAdapterFactory)
        : base(
            tradeSideContext,
            validator,
            entryPriceValueSource,
            symbolContext,
            digitsInfoValueSourceFactory,
            sizeContext,
            profitValuesFactory,
            lanmeTorPipsDefaultValueService,
            estimatedPriceValueSourceFactory,
            lanmeTorContext,
            validationAdapterFactory
        )
    {
    }
}
