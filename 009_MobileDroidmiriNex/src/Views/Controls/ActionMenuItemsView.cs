using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Core.Tools.NotifyPropertyChanged;
using Mobile.ViewModels.Controls.ActionMenu;

namespace Mobile.Droid.miriNex.Views.Controls;

/// <summary>
/// An action menu's items laid out in a row, each as a text button that runs the item's command.
/// </summary>
public class ActionMenuItemsView : ItemsControl<IViewModel>
{
	public ActionMenuItemsView(Context context, IAttributeSet attrs) : base(context, attrs)
	{
	}

	protected override ViewGroup CreateItemsPanel() => new LinearLayout(Context) { Orientation = Orientation.Horizontal };

	protected override View CreateViewByViewModel(IViewModel viewModel)
	{
		var item = (IActionMenuItemViewModel)viewModel;
		var button = new TextView(Context) { Text = item.Caption };
		button.Click += (_, _) =>
		{
			if (item.Command.CanExecute())
				item.Command.Execute();
		};
		return button;
	}
}
