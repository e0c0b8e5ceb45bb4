/*
 * Forwards every context and the validator to the protection base class, and adds only the default
 * pips distance and the validator's disposal. The default is looked up afresh on every read of
 * PipsDefaultValue. The base raises that property when the symbol context changes, so bindings
 * pick up the new symbol's default.
 */
using System;
using Mobile.Domain.Context;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation.LanmeTor;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;
using Mobile.ViewModels.Apps.TradeApp.Orders.Protections;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Validation;
using Mobile.ViewModels.ValueSources.Profit;

namespace Mobile.ViewModels.Controls.Base.LanmeTor;

/// <summary>
/// Take-profit editor of a new order. Its default distance comes from the take-profit default
/// service for the symbol in the context; it owns and disposes its validator.
/// </summary>
public class SymbolLanmeTorViewModel : SymbolProtectionViewModel, ISymbolLanmeTorViewModel
{
    private readonly ISymbolLanmeTorViewModelValidator _validator;
    private readonly ILanmeTorPipsDefaultValueService _lanmeTorPipsDefaultValueService;

    public SymbolLanmeTorViewModel(IContext<TradeSide> tradeSideContext,
                                   ISymbolLanmeTorViewModelValidator validator,
                                   IEntryPriceValueSource entryPriceValueSource,
                                   ISymbolContext symbolContext,
                                   Func<ISymbolContext, IDigitsInfoValueSource> digitsInfoValueSourceFactory,
                                   ISizeContext sizeContext,
                                   IProfitValuesFactory profitValuesFactory,
                                   ILanmeTorPipsDefaultValueService lanmeTorPipsDefaultValueService,
                                   IEstimatedPriceValueSourceFactory estimatedPriceValueSourceFactory,
                                   ILanmeTorContext lanmeTorContext,
                                   IValidationAdapterFactory validationAdapterFactory)
        : base(tradeSideContext,
               validator,
               entryPriceValueSource,
               symbolContext,
               digitsInfoValueSourceFactory,
               sizeContext,
               profitValuesFactory,
               estimatedPriceValueSourceFactory,
               lanmeTorContext,
               validationAdapterFactory)
    {
        // The base receives the validator only as an IAbstractValidator; the typed reference is
        // kept so this class can dispose it.
        _validator = validator;
        _lanmeTorPipsDefaultValueService = lanmeTorPipsDefaultValueService;
    }

    /// <summary>
    /// Looks up the default on each read from the current symbol context, so no stale value
    /// survives a symbol change.
    /// </summary>
    public override decimal PipsDefaultValue => _lanmeTorPipsDefaultValueService.GetDefaultValue(SymbolContext);

    public override void Dispose()
    {
        // The base is torn down first, so the editor stops reacting before the validator it was
        // built with is disposed.
        base.Dispose();
        _validator.Dispose();
    }
}
