/*
 * An image button that builds a fresh popup menu on each tap from its data context's current menu
 * items. Choosing an entry runs that item's command if the command allows it. The data context is
 * set from outside and read only at tap time, so a changed list shows on the next tap.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using Mobile.ViewModels.Plugins.PluginBottomSheet;

namespace Mobile.Droid.miriNex.Views.Plugins.PluginBottomSheet
{
    /// <summary>
    /// The "more" button of a sheet's toolbar: a tap opens a popup menu of the data context's menu
    /// items, and choosing one runs its command.
    /// </summary>
    public class ContextMenuButtonView : ImageButton
    {
        public ContextMenuButtonView(Context context, IAttributeSet attrs = null) : base(context, attrs)
        {
            SetImageResource(Resource.Drawable.ic_contextmenu_expand);
            Click += OnClick;
        }

        public IContextMenuItemsViewModel DataContext { get; set; }

        private void OnClick(object sender, EventArgs e)
        {
            var menuItems = DataContext?.MenuItems;
            // With no data context or an empty list, the tap does nothing and no popup appears.
            if (menuItems == null || menuItems.Count == 0)
                return;

            var popupMenu = new PopupMenu(Context, this);
            // Each menu entry's id and order are its list index, so the click handler can map
            // back; for example, the third item gets id 2 and order 2.
            for (var i = 0; i < menuItems.Count; i++)
                popupMenu.Menu.Add(0, i, i, menuItems[i].Title);

            popupMenu.MenuItemClick += (_, args) =>
            {
                var index = args.Item.ItemId;
                // The handler uses the list read at this tap. The bound check skips ids past its
                // end, and a command that cannot execute is left alone.
                if (index < menuItems.Count && menuItems[index].Command.CanExecute())
                    menuItems[index].Command.Execute();
            };
            popupMenu.Show();
        }

        protected override void Dispose(bool disposing)
        {
            // The click handler is unhooked only on managed disposal, before the base releases the
            // native button.
            if (disposing)
                Click -= OnClick;

            base.Dispose(disposing);
        }
    }
}
