using System;
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Accounts;
using Mobile.ViewModels.Accounts.Selector;
using Mobile.ViewModels.Controls.ListOption;
using Mobile.ViewModels.PickerPage;

namespace Mobile.Droid.miriNex.Views.PickerPage
{
    /// <summary>
    /// The picker page: one row per item (its title in the toolbar; the preselected one marked); a tapped row becomes the
    /// selected item, and with multiple choice the apply button answers with it.
    /// </summary>
    public sealed class PickerView : BaseFullScreenFragment<IPickerViewModel>
    {
        protected override int LayoutId => Resource.Layout.PickerView;

        private DecoratedRecyclerView RecyclerView => FindViewById<DecoratedRecyclerView>(Resource.Id.pickerView_recyclerView);
        private Button ApplyButton => FindViewById<Button>(Resource.Id.pickerView_applyButton);

        protected override void OnLayoutCreated()
        {
            base.OnLayoutCreated();
            RecyclerView.SetItemTemplateSelector(new PickerItemTemplateSelector(() => DataContext));
        }

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<IPickerViewModel>, IPickerViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);
            bindingSet.BindItemsSource(RecyclerView, vm => vm.ItemsSource)
                .BindVisibility(ApplyButton, vm => vm.IsMultipleChoice)
                .BindClickAndEnability(ApplyButton, vm => vm.ApplyCommand);
        }

        protected override void Localize(View view)
        {
            base.Localize(view);
            ApplyButton.Text = MobileStrings.Done;
        }
    }

    /// <summary>
    /// The picker's rows by item type: a linked account shows as in the account lists, any other item as a text row.
    /// </summary>
    public sealed class PickerItemTemplateSelector : IExtendedTemplateSelector
    {
        private const int LinkedAccountItemId = 0;
        private const int TextItemId = 1;
        private readonly Func<IPickerViewModel> _picker;

        public PickerItemTemplateSelector(Func<IPickerViewModel> picker)
        {
            _picker = picker;
        }

        public int GetItemViewType(object forItemObject) => forItemObject is ILinkedAccountViewModel ? LinkedAccountItemId : TextItemId;

        public int GetItemLayoutId(int fromViewType) => fromViewType == LinkedAccountItemId ? Resource.Layout.LinkedAccountItemView : Resource.Layout.text_row;

        public Func<View, IAndroidBindingContext, RecyclerViewHolder> GetViewHolderCreator(int viewType) => viewType == LinkedAccountItemId
            ? (itemView, context) => new LinkedAccountPickerItemHolder(itemView, context, item => _picker().SelectedItem = item)
            : (itemView, context) => new PickerItemViewHolder(itemView, context, _picker);
    }

    /// <summary>
    /// A linked account's row on the picker: its title and details; a tap picks it unless it is unavailable.
    /// </summary>
    public sealed class LinkedAccountPickerItemHolder : BaseRecyclerViewHolder<ILinkedAccountViewModel>
    {
        public LinkedAccountPickerItemHolder(View itemView, IAndroidBindingContext context, Action<object> pick) : base(itemView, context)
        {
            itemView.Click += (_, _) =>
            {
                if (DataContext is { IsUnavailable: false } account)
                {
                    pick(account);
                }
            };
        }

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<ILinkedAccountViewModel>, ILinkedAccountViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);
            bindingSet.BindText(FindViewById<TextView>(Resource.Id.linked_account_item_login), vm => vm.TitleWithBrokerName)
                .BindText(FindViewById<TextView>(Resource.Id.linked_account_item_details), vm => vm.ShortDetailsText)
                .BindVisibility(FindViewById<View>(Resource.Id.linked_account_item_progress_bar), vm => vm.TemporaryUnavailable);
        }
    }

    /// <summary>
    /// Any other item's row on the picker: its title, marked when it is the selected item; a tap picks it (not a group header).
    /// </summary>
    public class PickerItemViewHolder : BaseRecyclerViewHolder<object>
    {
        private readonly Func<IPickerViewModel> _picker;

        public PickerItemViewHolder(View itemView, IAndroidBindingContext context, Func<IPickerViewModel> picker) : base(itemView, context)
        {
            _picker = picker;
            ItemView.Click += (_, _) =>
            {
                // A group header (accounts shared with me) only titles the accounts under it.
                if (DataContext is not IAccountSharingStatusGroupViewModel)
                {
                    _picker().SelectedItem = DataContext;
                }
            };
        }

        private TextView NameTextView => FindViewById<TextView>(Resource.Id.text_row_name);

        private TextView ValueTextView => FindViewById<TextView>(Resource.Id.text_row_value);

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<object>, object> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            bindingSet.BindOneWay(NameTextView, (v, item) => v.Text = (item as IListOptionViewModel)?.Title ?? (item as IAccountSharingStatusGroupViewModel)?.Title ?? item?.ToString(), vm => vm)
                .BindOneWay(ValueTextView, (v, item) => v.Text = item != null && Equals(item, _picker?.Invoke()?.SelectedItem) ? "✓" : null, vm => vm);
        }
    }
}
