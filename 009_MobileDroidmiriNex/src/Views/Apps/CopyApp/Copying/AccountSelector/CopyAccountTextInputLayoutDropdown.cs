/*
 * Shows a tappable field for the currently selected copy account and opens a modal ListPopupWindow
 * listing all accounts below or above it. Items come from ItemsSource through a
 * ComboBoxWithMultipleLayoutsAdapter. A tap on the inner selected-item view opens the popup, and a
 * click on a list entry resolves the entry by index, stores it in SelectedItem and closes the
 * popup. Storing a new item pushes it into the selected-item view's DataContext and raises
 * SelectedItemChanged. The popup is also closed when the app goes to the background and when the
 * control leaves the window.
 */
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.Droid.miriNex.Views.Controls.ComboBoxes;
using Core.Tools.Extensions;
using Mobile.ViewModels.Apps.CopyApp.Copying.AccountSelector.Items;
using Core.Binding.Attributes;
using Mobile.Droid.miriNex.Extensions;
using Google.Android.Material.TextField;
using Mobile.Droid.miriNex.Views.Extensions;
using Android.Content.Res;
using Core.Binding;
using Mobile.Infrastructure;
using Core.Tools.States;
using Mobile.Droid.Infrastructure;
using Mobile.ViewModels.Apps.CopyApp.Copying.AccountSelector;
using Mobile.AlgoModel;

namespace Mobile.Droid.miriNex.Views.Apps.CopyApp.Copying.AccountSelector
{
    [Register("mirinex.CopyAccountTextInputLayoutDropdown")]
    public sealed class CopyAccountTextInputLayoutDropdown : ConstraintLayout, IEnableControl
    {
        private readonly ListPopupWindow _listPopupWindow;
        private readonly CopyAccountTextInputLayoutDropdownSelectedItemView _selectedItemView;
        private object _selectedItem;

        public CopyAccountTextInputLayoutDropdown(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // The adapter is created first because the popup created below is given it through
            // SetAdapter.
            Adapter = new ComboBoxWithMultipleLayoutsAdapter(context);
            Adapter.ItemTemplateSelector = new AccountSelectorTemplateSelector();
            Adapter.ItemIndexClicked += AdapterOnItemIndexClicked;
            // The layout is inflated with attachToRoot set to true, so the root view looked up on
            // the next line is a child of this control.
            LayoutInflater.From(context).NotNull().Inflate(Resource.Layout.CopyAccountTextInputLayoutDropdown, this, true);
            _selectedItemView = this.FindViewById<CopyAccountTextInputLayoutDropdownSelectedItemView>(Resource.Id.root).NotNull();
            _selectedItemView.Tapped += OnClick;

            _listPopupWindow = new ListPopupWindow(context, attrs, Resource.Attribute.copyAccountSelectorListDropDownStyle)
            {
                AnchorView = this,
                Modal = true,
                PromptPosition = ListPopupWindow.PromptPositionAbove
            };
            _listPopupWindow.DismissEvent += ListPopupWindowOnDismiss;
            _listPopupWindow.SetAdapter(Adapter);

            // This subscription to a shared service is removed in OnDetachedFromWindow, so the
            // control is not kept alive by the service after it is detached.
            DroidInfrastructureServices.ForegroundUIThreadApplicationState.Deactivated += OnApplicationStateDeactivated;
        }

        private ComboBoxWithMultipleLayoutsAdapter Adapter { get; }

        [SetToNullAfterBinding]
        public object SelectedItem
        {
            get => _selectedItem;

            set
            {
                // Comparison is by reference, so assigning the same instance again neither rebinds
                // the view nor raises the event.
                if (_selectedItem == value)
                {
                    return;
                }

                _selectedItem = value;
                if (_selectedItemView is not null)
                {
                    // The cast throws for a non-null value that is not an
                    // ICopyAccountSelectorItemViewModel, while null passes through and clears the
                    // binding.
                    _selectedItemView.DataContext = (ICopyAccountSelectorItemViewModel)_selectedItem;
                }

                SelectedItemChanged?.Raise();
            }
        }

        public IEnumerable ItemsSource
        {
            get => Adapter.ItemsSource;
            set => Adapter.ItemsSource = value;
        }

        public void SetHint(string text)
        {
            _selectedItemView.SetHint(text);
        }

        public event EventHandler SelectedItemChanged;

        private void OnApplicationStateDeactivated()
        {
            ClosePopupIfShown();
        }

        private void ListPopupWindowOnDismiss(object sender, EventArgs e)
        {
            _listPopupWindow.DismissEvent -= ListPopupWindowOnDismiss;
        }

        private void AdapterOnItemIndexClicked(int itemIndex)
        {
            SetSelectedItem(itemIndex);
            ClosePopupIfShown();
        }

        private void SetSelectedItem(int position)
        {
            // ElementAtOrDefault returns null for an index out of range; for example, position 5
            // in a three-item source leaves the selection unchanged.
            var element = ItemsSource.OfType<object>().ElementAtOrDefault(position);
            if (element is null)
            {
                return;
            }

            SelectedItem = element;
        }

        private void ClosePopupIfShown()
        {
            if (!_listPopupWindow.IsShowing)
            {
                return;
            }

            _listPopupWindow.Dismiss();
        }

        private void OnClick()
        {
            // Nothing opens while the hosting activity is finishing, while the control is
            // disabled, or while the popup is already open.
            if ((Context as Activity)?.IsFinishing == true || !Enabled || _listPopupWindow.IsShowing)
            {
                return;
            }

            _listPopupWindow.InputMethodMode = ListPopupWindowInputMethodMode.NotNeeded;
            // The popup's ListView only exists once Show has run, so the choice mode and selection
            // are set after this call.
            _listPopupWindow.Show();
            _listPopupWindow.ListView.NotNull().ChoiceMode = ChoiceMode.Single;
            // When the current item is not in ItemsSource the index is negative, and the list
            // opens without a highlighted row.
            var selectedIndex = ItemsSource.IndexOf(SelectedItem);
            if (selectedIndex >= 0)
            {
                _listPopupWindow.SetSelection(selectedIndex);
            }
        }

        protected override void OnDetachedFromWindow()
        {
            ClosePopupIfShown();
            DroidInfrastructureServices.ForegroundUIThreadApplicationState.Deactivated -= OnApplicationStateDeactivated;
            _listPopupWindow.Dismiss();
            base.OnDetachedFromWindow();
        }
    }
}
