using System;
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Accounts.Selector;
using Mobile.ViewModels.PickerPage;

namespace Mobile.Droid.miriNex.Views.PickerPage
{
    /// <summary>
    /// The picker page: one row per item (its title in the toolbar); a tapped row becomes the selected item, and with
    /// multiple choice the apply button answers with it.
    /// </summary>
    public sealed class PickerView : BaseFullScreenFragment<IPickerViewModel>
    {
        protected override int LayoutId => Resource.Layout.PickerView;

        private DecoratedRecyclerView RecyclerView => FindViewById<DecoratedRecyclerView>(Resource.Id.pickerView_recyclerView);
        private Button ApplyButton => FindViewById<Button>(Resource.Id.pickerView_applyButton);

        protected override void OnLayoutCreated()
        {
            base.OnLayoutCreated();
            RecyclerView.SetItemTemplateSelector(new PickerItemTemplateSelector(item =>
            {
                if (DataContext != null)
                {
                    DataContext.SelectedItem = item;
                }
            }));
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
    /// The picker's rows by item type: a linked account shows as in the account lists.
    /// </summary>
    public sealed class PickerItemTemplateSelector : IExtendedTemplateSelector
    {
        private const int LinkedAccountItemId = 0;
        private readonly Action<object> _pick;

        public PickerItemTemplateSelector(Action<object> pick)
        {
            _pick = pick;
        }

        public int GetItemViewType(object forItemObject) => forItemObject is ILinkedAccountViewModel
            ? LinkedAccountItemId
            : throw new ArgumentOutOfRangeException(nameof(forItemObject), forItemObject?.GetType().ToString());

        public int GetItemLayoutId(int fromViewType) => Resource.Layout.LinkedAccountItemView;

        public Func<View, IAndroidBindingContext, RecyclerViewHolder> GetViewHolderCreator(int viewType) =>
            (itemView, context) => new LinkedAccountPickerItemHolder(itemView, context, _pick);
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
}
