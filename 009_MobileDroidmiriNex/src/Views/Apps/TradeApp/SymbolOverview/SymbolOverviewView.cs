using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.Infrastructure.Views;
using Mobile.Droid.miriNex.Views.Controls.Alerts;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.Droid.miriNex.Views.Plugins.PluginsPanel;
using Mobile.ViewModels.Apps.TradeApp.SymbolOverview;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.SymbolOverview;

/// <summary>
/// The overview of one symbol: its tabs (the main tab with the cards, the symbol's positions, price alerts and deals) come
/// from the base class, under the alert banner, the symbol's status message while the symbol's state calls for one, and
/// the strip of buttons of the plugins shown on the overview (in their order, then "Add plugin").
/// </summary>
public class SymbolOverviewView : BaseFullScreenTabbedFragment<SymbolOverviewViewModel>
{
    protected override int LayoutId => Resource.Layout.symbol_overview_view;

    private AlertsPanelView AlertsPanel => FindViewById<AlertsPanelView>(Resource.Id.symbol_overview_alerts_panel);
    private TextView SymbolStatusMessageTextView => FindViewById<TextView>(Resource.Id.symbolStatusMessageTextView);
    private DecoratedRecyclerView PluginButtonsRecyclerView => FindViewById<DecoratedRecyclerView>(Resource.Id.symbol_overview_plugin_buttons);

    protected override void OnLayoutCreated()
    {
        base.OnLayoutCreated();
        PluginButtonsRecyclerView.SetLayoutManager(new LinearLayoutManager(Context, LinearLayoutManager.Horizontal, false));
        PluginButtonsRecyclerView.SetViewHolderCreator((itemView, context) => new PluginButtonViewHolder(itemView, context));
    }

    protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<SymbolOverviewViewModel>, SymbolOverviewViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);

        bindingSet
            .BindText(SymbolStatusMessageTextView, vm => ((ISymbolStatusMessageViewModel)vm.SymbolStatusMessageViewModel).Message)
            .BindVisibility(SymbolStatusMessageTextView, vm => ((ISymbolStatusMessageViewModel)vm.SymbolStatusMessageViewModel).IsMessageVisible)
            .BindDataContext(AlertsPanel, vm => vm.Alerts)
            .BindItemsSource(PluginButtonsRecyclerView, vm => vm.PluginButtonsControl.Buttons)
            .BindVisibility(PluginButtonsRecyclerView, vm => vm.IsPluginButtonsControlVisible);
    }
}
