using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Core.Tools.NotifyPropertyChanged;
using Mobile.ViewModels.Controls.ActionMenu;

namespace Mobile.Droid.miriNex.Views.Controls;

/// <summary>
/// An action menu's items laid out in a row, each as a text button that runs the item's command, shown while the item
/// is visible; entries that are no menu item (a menu's header) are left out.
/// </summary>
public class ActionMenuItemsView : ItemsControl<IViewModel>
{
	public ActionMenuItemsView(Context context, IAttributeSet attrs) : base(context, attrs)
	{
	}

	protected override ViewGroup CreateItemsPanel() => new LinearLayout(Context) { Orientation = Orientation.Horizontal };

	protected override View CreateViewByViewModel(IViewModel viewModel)
	{
		if (viewModel is not IActionMenuItemViewModel item)
			return new View(Context) { Visibility = ViewStates.Gone };
		var button = new TextView(Context) { Text = item.Caption, Visibility = item.IsVisible ? ViewStates.Visible : ViewStates.Gone };
		item.IsVisibleChanged += () => button.Visibility = item.IsVisible ? ViewStates.Visible : ViewStates.Gone;
		button.Click += (_, _) =>
		{
			if (item.Command.CanExecute())
				item.Command.Execute();
		};
		return button;
	}
}
