/*
 * Lays toolbar item view models out in a horizontal row. Menu items become ToolbarMenuButtonView
 * instances and every other item becomes an IconButtonView, each with the item as its DataContext.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Mobile.ViewModels.Base.TabToolbarItems;

namespace Mobile.Droid.miriNex.Views.Controls;

[Register("mirinex.HorizontalIconButtonsView")]
public class HorizontalIconButtonsView : ItemsControl<IToolbarItemViewModel>
{
	public HorizontalIconButtonsView(Context context, IAttributeSet attrs) : base(context, attrs)
	{
	}

	protected override ViewGroup CreateItemsPanel() => new LinearLayout(Context) { Orientation =              Orientation.Horizontal };

	protected override View CreateViewByViewModel(IToolbarItemViewModel viewModel)
	{
		if (TryGetMenuButton(viewModel, out var view))
		{
			return view;
		}

		return new IconButtonView(Context) { DataContext = viewModel };
	}

	/// <summary>
	/// Only IToolbarMenuViewModel items count as menus; for anything else, view is null and the
	/// caller falls back to an icon button.
	/// </summary>
	private bool TryGetMenuButton(IToolbarItemViewModel viewModel, out View view)
	{
		if (viewModel is IToolbarMenuViewModel menu)
		{
			view = new ToolbarMenuButtonView(Context) { DataContext = menu };
			return true;
		}

		view = null;
		return false;
	}
}
