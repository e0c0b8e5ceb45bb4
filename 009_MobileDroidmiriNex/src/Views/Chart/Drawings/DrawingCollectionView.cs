/*
 * Shows a drawings list page: a title, a column of text rows rebuilt from the view model's
 * DrawingCollection, and an add button bound to the floating action button's command. The Rows
 * setter moves the change subscription to the new list and rebuilds at once. Later changes to the
 * list post a rebuild to the UI queue, where ShowRows clears the column and adds a text view per
 * entry.
 */
using System.Collections;
using System.Collections.Specialized;
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Chart.Drawings;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings;
using Mobile.ViewModels.Chart.Settings.Parameters;

namespace Mobile.Droid.miriNex.Views.Chart.Drawings;

/// <summary>
/// The chart's drawings list page: its title, a row per drawing of the chart's symbol (a tap expands it to the
/// drawing's parameters: titles, prices and dates), and the add-drawing button, which asks for the drawing's type.
/// </summary>
public class DrawingCollectionView : BaseFullScreenFragment<IDrawingCollectionViewModel>
{
	/// <summary>
	/// The list currently shown, kept so that its change handler can be removed when a new list is
	/// bound.
	/// </summary>
	private IList? _rows;

	protected override int LayoutId => Resource.Layout.drawing_collection_view;

	private TextView TitleView => View!.FindViewById<TextView>(Resource.Id.drawing_collection_title)!;
	private LinearLayout RowsView => View!.FindViewById<LinearLayout>(Resource.Id.drawing_collection_rows)!;
	private TextView AddView => View!.FindViewById<TextView>(Resource.Id.drawing_collection_add)!;

	protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<IDrawingCollectionViewModel>, IDrawingCollectionViewModel> bindingSet)
	{
		base.CreateBindings(view, bindingSet);

		bindingSet
			.BindText(TitleView, vm => vm.Title)
			.BindOneWay(AddView, (v, value) => v.Text = value.GetCaption(), vm => vm.FloatingActionButtonViewModel)
			.BindClick(AddView, vm => vm.FloatingActionButtonViewModel.Command)
			.BindOneWay(RowsView, (_, value) => Rows = value, vm => vm.DrawingCollection);
	}

	private IList? Rows
	{
		set
		{
			// The old list is unhooked first, so it can no longer trigger rebuilds once it is
			// replaced.
			if (_rows is INotifyCollectionChanged oldRows)
			{
				oldRows.CollectionChanged -= OnRowsChanged;
			}

			_rows = value;
			if (_rows is INotifyCollectionChanged newRows)
			{
				newRows.CollectionChanged += OnRowsChanged;
			}

			ShowRows();
		}
	}

	/// <summary>
	/// The rebuild is posted to the rows view's queue instead of run here, so it happens on the UI
	/// thread after the change.
	/// </summary>
	private void OnRowsChanged(object? sender, NotifyCollectionChangedEventArgs e) => RowsView.Post(ShowRows);

	private void ShowRows()
	{
		// After the fragment's view is gone, a posted rebuild does nothing.
		if (View == null)
		{
			return;
		}

		RowsView.RemoveAllViews();
		// Every call rebuilds all rows from scratch. A null list clears the column and adds
		// nothing.
		foreach (var row in _rows ?? new object[0])
		{
			// Cases are tried in order, and an entry matching none of them gets empty text. A date
			// parameter shows as its name, then the value as year-month-day and 24-hour time.
			var text = new TextView(Context) { Text = row switch
			{
				IDrawingViewModel drawing => drawing.Name,
				PriceParameterViewModel price => $"{price.Name} {price.Value}",
				DateTimeParameterViewModel date => $"{date.Name} {date.Value:yyyy-MM-dd HH:mm}",
				INamedParameterViewModel named => named.Name,
				_ => string.Empty
			} };
			// Only drawing rows respond to taps, and a tap runs the drawing's
			// ToggleIsExpandedCommand.
			if (row is IDrawingViewModel expandable)
			{
				text.Click += (_, _) => expandable.ToggleIsExpandedCommand.Execute();
			}

			RowsView.AddView(text);
		}
	}
}
