/*
 * Shows the currently selected symbol and, on tap, a modal popup listing the items from
 * ItemsSource, with rows built by SymbolSelectorItemView. Picking an enabled row sets SelectedItem
 * and then closes the popup. Setting SelectedItem pushes the item into the selected-item view as
 * its data context and raises SelectedItemChanged. The popup is also closed when the application
 * is deactivated and when the view is detached. The application-state subscription made in the
 * constructor is removed on detach.
 */
using System;
using System.Collections;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using Core.Tools.Extensions;
using Mobile.Droid.miriNex.Views.Controls.ComboBoxes;
using Mobile.ViewModels.Controls;
using Mobile.ViewModels.Controls.SymbolSelector;
using System.Linq;
using Mobile.Droid.miriNex.Infrastructure;
using Mobile.Droid.Infrastructure;

namespace Mobile.Droid.miriNex.Views.Controls
{
    [Register("ctrader.SymbolSelector")]
    public sealed class SymbolSelector: ConstraintLayout, IEnableControl
    {
        /// <summary>
        /// Created once in the constructor and reused for every opening.
        /// </summary>
        private readonly ListPopupWindow _listPopupWindow;
        private object _selectedItem;
        private readonly SymbolSelectorSelectedItemView _selectedItemView;

        public SymbolSelector(Context context, IAttributeSet attrs): base(context, attrs)
        {
            Adapter = new ComboBoxAdapter(context);
            // Drop-down rows are SymbolSelectorItemView instances, which bind the symbol name, the
            // status icon and the dimming of disabled items.
            Adapter.SetDropdownItemViewCreator(
                (holder, d, parent, template) =>
                    SymbolSelectorItemView.CreateAndInitialize(holder, d, parent, template));

            Adapter.ItemTemplateId = Resource.Layout.view_symbol_selector_item;
            // Row taps arrive here as indices into ItemsSource.
            Adapter.ItemIndexClicked += AdapterOnItemIndexClicked;

            LayoutInflater.From(context).NotNull().Inflate(Resource.Layout.view_symbol_selector, this, true);

            _selectedItemView = FindViewById<SymbolSelectorSelectedItemView>(Resource.Id.symbolSelector_selectedItem).NotNull();
            // Tapping the selected-item view opens the popup through OnClick.
            _selectedItemView.Tapped += OnClick;

            _listPopupWindow = new ListPopupWindow(context, attrs, Resource.Attribute.listPopupWindowStyle)
            {
                AnchorView = this,
                Modal = true,
                PromptPosition = ListPopupWindow.PositionPromptAbove
            };
            _listPopupWindow.DismissEvent += ListPopupWindowOnDismiss;
            _listPopupWindow.SetAdapter(Adapter);
            
            DroidInfrastructureServices.ForegroundUIThreadApplicationState.Deactivated += OnApplicationStateDeactivated;
        }

        private ComboBoxAdapter Adapter { get; }

        public object SelectedItem 
        {
            get => _selectedItem;
            set
            {
                // The comparison uses object ==, which is reference equality here, so an equal but
                // distinct instance still counts as a change and raises the event.
                if (_selectedItem == value)
                {
                    return;
                }
                
                _selectedItem = value;
                if (_selectedItemView != null)
                {
                    // The cast requires every selected value to be null or an
                    // ISymbolSelectorItemViewModel; a value of any other type throws
                    // InvalidCastException.
                    _selectedItemView.DataContext = (ISymbolSelectorItemViewModel) _selectedItem;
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
        
        private void OnApplicationStateDeactivated()
        {
            ClosePopupIfShown();
        }
        
        public event EventHandler SelectedItemChanged;

        private void ListPopupWindowOnDismiss(object sender, EventArgs e)
        {
            _listPopupWindow.DismissEvent -= ListPopupWindowOnDismiss;
        }

        private void AdapterOnItemIndexClicked(int itemIndex)
        {
            var item = ItemsSource.OfType<object>().ElementAtOrDefault(itemIndex);
            // Rows whose item implements IIsEnabled with IsEnabled false are ignored, and the
            // popup stays open. Items without IIsEnabled count as enabled.
            if (item is IIsEnabled isEnabled && !isEnabled.IsEnabled)
            {
                return;
            }
            
            SetSelectedItem(itemIndex);
            ClosePopupIfShown();
        }

        private void SetSelectedItem(int position)
        {
            // An index past the end yields null, and a null item leaves the selection unchanged.
            var item = ItemsSource.OfType<object>().ElementAtOrDefault(position);
            if (item == null)
            {
                return;
            }
            
            SelectedItem = item;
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
            var activity = Context as Activity;
            // Ignored while the activity is finishing, while the control is disabled, or when the
            // popup is already open, so repeated taps do not reopen it.
            if ((activity?.IsFinishing ?? false) || !Enabled || _listPopupWindow.IsShowing)
            {
                return;
            }

            _listPopupWindow.InputMethodMode = ListPopupWindowInputMethodMode.NotNeeded;
            _listPopupWindow.Show();
            // The ListView exists only after Show, hence this order; single-choice mode lets the
            // current selection be highlighted.
            _listPopupWindow.ListView.NotNull().ChoiceMode = ChoiceMode.Single;

            // Highlights the current selection when it is found in ItemsSource; a negative index
            // leaves the list without a selection.
            var index = ItemsSource.IndexOf(SelectedItem);
            if (index >= 0)
            {
                _listPopupWindow.SetSelection(index);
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
