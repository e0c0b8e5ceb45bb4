/*
 * Binds the charts tab's recycler to the view model's chart cards, with each row shown by a
 * WorkspaceChartCardRecyclerViewHolder. The holder creator is set before the items source, so the
 * first rows already use it.
 */
using Android.Views;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.ViewModels.Apps.TradeApp.Charts;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.Charts;

/// <summary>
/// The charts tab: the selected workspace's chart cards.
/// </summary>
public class ChartsTabView : TabFragment<IChartsTabViewModel>
{
	protected override int LayoutId => Resource.Layout.charts_tab_view;

	/// <summary>
	/// The null-forgiving operator asserts that the layout always contains this recycler.
	/// </summary>
	private DecoratedRecyclerView ChartsRecyclerView => FindViewById<DecoratedRecyclerView>(Resource.Id.charts_tab_recycler_view)!;

	protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<IChartsTabViewModel>, IChartsTabViewModel> bindingSet)
	{
		base.CreateBindings(view, bindingSet);

		ChartsRecyclerView.SetViewHolderCreator((itemView, context) => new WorkspaceChartCardRecyclerViewHolder(itemView, context));

		bindingSet.BindItemsSource(ChartsRecyclerView, vm => vm.ChartCards);
	}
}
