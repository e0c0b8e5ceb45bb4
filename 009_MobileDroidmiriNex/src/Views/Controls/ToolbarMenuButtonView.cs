/*
 * Shows a bindable toolbar icon whose visibility and background image follow the view model. On a
 * tap it builds a popup menu from the view model's currently visible menu items. The menu is
 * rebuilt on every tap from a snapshot list. Each entry's id is its index into that list, which is
 * how a click finds its command.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Base.TabToolbarItems;

namespace Mobile.Droid.miriNex.Views.Controls;

/// <summary>
/// A toolbar button that opens a menu of its items: one entry per visible item, titled by the item;
/// choosing an entry runs that item's command.
/// </summary>
public class ToolbarMenuButtonView : BindableView<ToolbarMenuButtonView, IToolbarMenuViewModel>
{
	public ToolbarMenuButtonView(Context context) : base(context, null)
	{
	}

	protected override int LayoutId => Resource.Layout.icon_button_view;

	private Button Button => FindViewById<Button>(Resource.Id.btn);

	protected override void OnLayoutReady()
	{
		base.OnLayoutReady();

		// Subscribed only once the layout is ready, because Button is looked up in the inflated
		// layout.
		Button.Click += (_, _) => ShowMenu();
	}

	protected override void CreateBindings(BindingDescriptionSet<ToolbarMenuButtonView, IToolbarMenuViewModel> bindingSet)
	{
		base.CreateBindings(bindingSet);

		bindingSet
			.BindVisibility(this, vm => vm.IsVisible, TrueToVisibleFalseToGoneConverter.Instance)
			.BindBackgroundResourceId(Button, vm => vm.Kind, TabToolbarItemKindToImageConverter.Instance);
	}

	private void ShowMenu()
	{
		// A fresh snapshot per tap: items hidden right now are left out. A missing data context or
		// menu list gives an empty list, so no menu opens.
		var items = DataContext?.MenuItems?.Where(item => item.IsVisible).ToList() ?? new List<IToolbarItemViewModel>();
		if (items.Count == 0 || Context == null)
			return;

		var popupMenu = new PopupMenu(Context, Button);
		for (var i = 0; i < items.Count; i++)
		{
			// Id and order are both the index i; for example, the third visible item gets id 2,
			// which the click handler maps back through items.
			popupMenu.Menu.Add(0, i, i, items[i].Title);
		}

		popupMenu.MenuItemClick += (_, args) =>
		{
			var command = items[args.Item.ItemId].Command;
			// A null command, or one that cannot run, is ignored without closing anything else.
			if (command != null && command.CanExecute())
				command.Execute();
		};
		popupMenu.Show();
	}
}
