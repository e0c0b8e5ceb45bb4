using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Chart.Drawings.Settings;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.Levels;

namespace Mobile.Droid.miriNex.Views.Chart.Drawings;

/// <summary>
/// A drawing's levels page: its title and a row per level (shown, value in percent, colour), a Fibonacci fan's price
/// and time levels under their group headers.
/// </summary>
public class DrawingLevelsListView : BaseFullScreenFragment<IDrawingLevelsListViewModel>
{
	protected override int LayoutId => Resource.Layout.drawing_levels_list_view;

	private TextView TitleView => View!.FindViewById<TextView>(Resource.Id.drawing_levels_title)!;
	private DecoratedRecyclerView RowsView => View!.FindViewById<DecoratedRecyclerView>(Resource.Id.drawing_levels_rows)!;

	protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<IDrawingLevelsListViewModel>, IDrawingLevelsListViewModel> bindingSet)
	{
		base.CreateBindings(view, bindingSet);

		RowsView.SetItemTemplateSelector(new DrawingItemTemplateSelector(null));
		bindingSet
			.BindText(TitleView, vm => vm.Title)
			.BindItemsSource(RowsView, vm => vm.Levels);
	}
}
