/*
 * Turns a frame layout into a button that opens and closes a modal list popup anchored to itself.
 * The popup's rows come from ItemsSource through a ComboBoxAdapter, and ActionMenuItemCreator
 * builds each dropdown row. Tapping the button toggles the popup, tapping an action row closes it,
 * and emptying the items while it is open also closes it. IsMenuShown follows the popup's open
 * state and raises IsMenuShownChanged on every assignment. Handlers for clicks and dismissals are
 * attached in OnAttachedToWindow and removed in OnDetachedFromWindow, so those events are handled
 * only while the view is in a window.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Mobile.Droid.miriNex.CoreBinding.Views;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls.ComboBoxes;
using Core.Binding.Attributes;
using Core.Tools.Extensions;
using Core.Tools.NotifyPropertyChanged;

namespace Mobile.Droid.miriNex.Views.Controls
{
    [Register("ctrader.ActionMenuButton")]
    public class ActionMenuButton : FrameLayout
    {
        /// <summary>
        /// Supplies the popup's rows; the type of each item's view model decides whether a header
        /// row or an action row is built.
        /// </summary>
        private readonly ComboBoxAdapter _adapter;
        private readonly ListPopupWindow _listPopupWindow;
        /// <summary>
        /// Backing value for IsMenuShown, changed only through its private setter.
        /// </summary>
        private bool _isMenuShown;
        private IEnumerable<IViewModel> _itemsSource;

        public ActionMenuButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // Inflates the button's own layout into this frame before the adapter and popup are
            // created.
            LayoutInflater.From(context).Inflate(Resource.Layout.action_menu_button, this);

            _adapter = new ComboBoxAdapter(context)
                .SetDropdownItemViewCreator(ActionMenuItemCreator);

            // Passing attrs and the popup style attribute lets the theme style the popup. The
            // width is fixed at 274 dp, converted to pixels for the screen density.
            _listPopupWindow = new ListPopupWindow(context, attrs, Resource.Attribute.listPopupWindowStyle)
            {
                AnchorView = this,
                Modal = true,
                PromptPosition = ListPopupWindow.PromptPositionAbove,
                Width = 274.DpToPx(),
            };

            _listPopupWindow.SetAdapter(_adapter);
        }

        /// <summary>
        /// Forwards the same sequence to the adapter. If the popup is open and the new source
        /// leaves the adapter empty, TogglePopup runs, and because the popup is showing it
        /// dismisses it.
        /// </summary>
        [SetToNullAfterBinding]
        public IEnumerable<IViewModel> ItemsSource
        {
            get => _itemsSource;
            set
            {
                _itemsSource = value;
                _adapter.ItemsSource = value;

                if (_listPopupWindow.IsShowing && _adapter.Count == 0)
                {
                    TogglePopup(this, EventArgs.Empty);
                }
            }
        }

        public event EventHandler IsMenuShownChanged;

        /// <summary>
        /// True while the popup is open. It is set after each toggle and reset to false when the
        /// popup reports a dismissal. The setter raises IsMenuShownChanged even when the value does
        /// not change.
        /// </summary>
        public bool IsMenuShown
        {
            get => _isMenuShown;
            private set
            {
                _isMenuShown = value;
                IsMenuShownChanged.Raise(this);
            }
        }

        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            // Each subscription here is removed in OnDetachedFromWindow, so repeated attach and
            // detach cycles do not stack handlers.
            Click += TogglePopup;
            _adapter.ItemIndexClicked += TryDismiss;
            _listPopupWindow.DismissEvent += OnDismiss;
        }

        /// <summary>
        /// Covers dismissals that TogglePopup does not start, such as TryDismiss or a tap outside
        /// the modal popup, so IsMenuShown stays in step.
        /// </summary>
        private void OnDismiss(object sender, EventArgs e)
        {
            IsMenuShown = false;
        }

        /// <summary>
        /// Closes the popup only when the clicked row holds an action item; clicking a header row
        /// leaves it open.
        /// </summary>
        private void TryDismiss(int index)
        {
            var rawItem = _adapter.GetRawItem(index);
            if (rawItem is Mobile.ViewModels.Controls.ActionMenu.IActionMenuItemViewModel)
                _listPopupWindow.Dismiss();
        }

        private void TogglePopup(object sender, EventArgs eventArgs)
        {
            // A context that is not an Activity counts as not finishing. While the activity is
            // finishing or the button is not visible, the toggle is skipped and both the popup and
            // IsMenuShown stay as they are.
            var isFinishing = (Context as Android.App.Activity)?.IsFinishing ?? false;
            var isVisible = Visibility == ViewStates.Visible;
            if (isFinishing || !isVisible)
                return;

            if (_listPopupWindow.IsShowing)
                _listPopupWindow.Dismiss();
            else
                _listPopupWindow.Show();

            // Read back from the popup instead of inverting the flag, so the flag matches the
            // popup's actual state after Show or Dismiss.
            IsMenuShown = _listPopupWindow.IsShowing;
        }

        protected override void OnDetachedFromWindow()
        {
            Click -= TogglePopup;
            _adapter.ItemIndexClicked -= TryDismiss;
            _listPopupWindow.DismissEvent -= OnDismiss;
            base.OnDetachedFromWindow();
        }

        /// <summary>
        /// Copy follower view models become header rows, action menu item view models become action
        /// rows, and any other type throws NotSupportedException with the type's full name. Each
        /// branch passes its own layout, and the last parameter is ignored.
        /// </summary>
        private static BaseListItemView ActionMenuItemCreator(ILayoutInflaterHolder holder, object dataContext, ViewGroup parent, int b) =>
            dataContext switch
            {
                Mobile.ViewModels.Apps.CopyApp.Copying.IFollowerViewModel _ =>
                    ActionMenuHeaderHolder.CreateAndInitialize(holder, dataContext, parent, 2131427359),
                Mobile.ViewModels.Controls.ActionMenu.IActionMenuItemViewModel _ =>
                    ActionMenuItemHolder.CreateAndInitialize(holder, dataContext, parent, Resource.Layout.action_menu_item),
                _ => throw new NotSupportedException(dataContext.GetType().FullName)
            };
    }
}
