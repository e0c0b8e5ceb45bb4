using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Sizes;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Persistence;
using Mobile.ViewModels.Controls.SizeControl.LotsControl;
using Mobile.ViewModels.Controls.SizeControl.PredefinedSizes;
using Mobile.ViewModels.Symbols;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Controls.SizeControl.FakeStakeControl;

/// <summary>
/// A fake spread betting symbol trades lots shown as stakes (as FakeStakeFormatter prints them), so
/// this is the lots editor under the stakes label and the fake-stake size kind.
/// </summary>
[Export(InstanceKind.InstancePerDependency, typeof(IFakeStakeViewModel))]
public sealed class FakeStakeViewModel : LotsViewModel, IFakeStakeViewModel
{
    public FakeStakeViewModel(ISymbolContext symbolContext,
        Func<ISymbolContext, ISymbolContextSizeConstraintsObserver> symbolContextSizeConstraintsObserver,
        ISizeContext sizeContext,
        IPredefinedSizesSourceFactory predefinedSizesSourceFactory,
        Func<ISymbolContext, IUISizeKindValueSource> sizeKindValueSourceFactory,
        ISizeViewModelValidator sizeViewModelValidator,
        IValidationAdapterFactory validationAdapterFactory)
        : base(symbolContext, symbolContextSizeConstraintsObserver, sizeContext, predefinedSizesSourceFactory,
            sizeKindValueSourceFactory, sizeViewModelValidator, validationAdapterFactory)
    {
    }

    public override string Label => MobileStrings.Stakes;

    protected override UISizeKind GetUISizeKind()
    {
        return UISizeKind.FakeStake;
    }
}
