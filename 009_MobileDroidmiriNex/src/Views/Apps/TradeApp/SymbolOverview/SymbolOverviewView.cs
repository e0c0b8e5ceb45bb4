using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.Infrastructure.Views;
using Mobile.ViewModels.Apps.TradeApp.SymbolOverview;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.SymbolOverview;

/// <summary>
/// The overview of one symbol: its tabs (the main tab with the cards, the symbol's positions, its price alerts) come
/// from the base class, under the symbol's status message while the symbol's state calls for one.
/// </summary>
public class SymbolOverviewView : BaseFullScreenTabbedFragment<SymbolOverviewViewModel>
{
    protected override int LayoutId => Resource.Layout.symbol_overview_view;

    private TextView SymbolStatusMessageTextView => FindViewById<TextView>(Resource.Id.symbolStatusMessageTextView);

    protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<SymbolOverviewViewModel>, SymbolOverviewViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);

        bindingSet
            .BindText(SymbolStatusMessageTextView, vm => ((ISymbolStatusMessageViewModel)vm.SymbolStatusMessageViewModel).Message)
            .BindVisibility(SymbolStatusMessageTextView, vm => ((ISymbolStatusMessageViewModel)vm.SymbolStatusMessageViewModel).IsMessageVisible);
    }
}
