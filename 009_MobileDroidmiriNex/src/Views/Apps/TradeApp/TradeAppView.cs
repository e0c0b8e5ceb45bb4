using Android.Views;
using AndroidX.RecyclerView.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls.Alerts;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.Droid.miriNex.Views.Plugins.PluginsPanel;
using Mobile.Droid.Infrastructure.Views;
using Mobile.ViewModels.Apps.TradeApp.TradeTabs;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.TradeTabs
{
	/// <summary>
	/// The trade app: its tabs come from the base class, under the alert banner and the strip of buttons of the plugins
	/// shown in the trade tabs (in their order, then "Add plugin").
	/// </summary>
	public class TradeAppView : BaseFullScreenTabbedFragment<TradeAppViewModel>
	{
		protected override int LayoutId => Resource.Layout.trade_app_view;

		private AlertsPanelView AlertsPanel => FindViewById<AlertsPanelView>(Resource.Id.trade_app_alerts_panel);
		private DecoratedRecyclerView PluginButtonsRecyclerView => FindViewById<DecoratedRecyclerView>(Resource.Id.trade_app_plugin_buttons);

		protected override void OnLayoutCreated()
		{
			base.OnLayoutCreated();
			PluginButtonsRecyclerView.SetLayoutManager(new LinearLayoutManager(Context, LinearLayoutManager.Horizontal, false));
			PluginButtonsRecyclerView.SetViewHolderCreator((itemView, context) => new PluginButtonViewHolder(itemView, context));
		}

		protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<TradeAppViewModel>, TradeAppViewModel> bindingSet)
		{
			base.CreateBindings(view, bindingSet);

			bindingSet
				.BindDataContext(AlertsPanel, vm => vm.Alerts)
				.BindItemsSource(PluginButtonsRecyclerView, vm => vm.PluginButtonsControl.Buttons)
				.BindVisibility(PluginButtonsRecyclerView, vm => vm.IsPluginButtonsControlVisible);
		}
	}
}
