/*
 * Lots form of the size view model. The base class gets the symbol context, a selector that reads
 * a size's quantity, the validator and the factories. This class supplies the lot constraints, the
 * Lot kind and the way a number becomes a Size through the symbol's lot size. Predefined lot
 * values come from a per-symbol source wrapped for thread-safe binding.
 */
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Persistence;
using Mobile.ViewModels.Controls.SizeControl.PredefinedSizes;
using Mobile.ViewModels.Symbols;
using Mobile.ViewModels.ValueSources.Threading;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Controls.SizeControl.LotsControl;

/// <summary>
/// The size entered as a number of lots of the symbol. ILotsViewModelFactory creates one per call.
/// </summary>
[Export(InstanceKind.InstancePerDependency, typeof(ILotsViewModel))]
public class LotsViewModel : AbstractSizeViewModel, ILotsViewModel
{
    public LotsViewModel(ISymbolContext symbolContext,
        Func<ISymbolContext, ISymbolContextSizeConstraintsObserver> symbolContextSizeConstraintsObserver,
        ISizeContext sizeContext,
        IPredefinedSizesSourceFactory predefinedSizesSourceFactory,
        Func<ISymbolContext, IUISizeKindValueSource> sizeKindValueSourceFactory,
        ISizeViewModelValidator sizeViewModelValidator,
        IValidationAdapterFactory validationAdapterFactory)
        : base(symbolContext,
            size => size.Quantity,
            sizeContext,
            sizeViewModelValidator,
            sizeKindValueSourceFactory,
            symbolContextSizeConstraintsObserver,
            validationAdapterFactory)
    {
        // A lots constraints change resets the size to DefaultValue; detached in Dispose.
        SymbolContextSizeConstraintsObserver.LotsChanged += OnLotsConstraintsChanged;

        PredefinedValues = predefinedSizesSourceFactory
            .CreatePredefinedLotsSource(symbolContext)
            .ToThreadSafeViewModel();

        // Validates once during construction so errors show for the initial size before any edit.
        RefreshErrors();
    }

    public override string Label => MobileStrings.LotsInPlural;

    private void OnLotsConstraintsChanged()
    {
        // Rebuilds the size from DefaultValue with the symbol the context holds now, so a changed
        // lot size is taken into account.
        Size = CreateNewSize(DefaultValue, SymbolContext.Value);
    }

    protected override UISizeKind GetUISizeKind()
    {
        return UISizeKind.Lot;
    }

    protected override ISizeConstraints GetConstraints(ISymbol symbolModel)
    {
        return symbolModel.LotsConstraints;
    }

    protected override Size CreateNewSize(decimal newValue, ISymbol symbolModel)
    {
        // newValue is a lot count, and the symbol's LotSize goes with it into the Size.
        return Size.FromQuantity(newValue, symbolModel.LotSize);
    }

    public override void Dispose()
    {
        SymbolContextSizeConstraintsObserver.LotsChanged -= OnLotsConstraintsChanged;
        base.Dispose();
    }
}
