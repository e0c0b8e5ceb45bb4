using System;
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Controls.ListOption;
using Mobile.ViewModels.PickerPage;

namespace Mobile.Droid.miriNex.Views.PickerPage
{
    /// <summary>
    /// The picker page: one row per item (the preselected one marked); a tap picks it, and with multiple choice the
    /// done button applies the choice.
    /// </summary>
    public class PickerView : BaseFullScreenFragment<IPickerViewModel>
    {
        protected override int LayoutId => Resource.Layout.PickerView;

        private DecoratedRecyclerView RecyclerView => FindViewById<DecoratedRecyclerView>(Resource.Id.picker_recyclerView);

        private Button ApplyButton => FindViewById<Button>(Resource.Id.picker_applyButton);

        protected override void OnLayoutCreated()
        {
            base.OnLayoutCreated();
            RecyclerView.SetViewHolderCreator((itemView, context) => new PickerItemViewHolder(itemView, context, () => DataContext));
        }

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<IPickerViewModel>, IPickerViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            bindingSet.BindItemsSource(RecyclerView, vm => vm.ItemsSource)
                .BindClickAndEnability(ApplyButton, vm => vm.ApplyCommand)
                .BindVisibility(ApplyButton, vm => vm.IsMultipleChoice);
        }

        protected override void Localize(View view)
        {
            base.Localize(view);

            ApplyButton.Text = MobileStrings.Done;
        }
    }

    public class PickerItemViewHolder : BaseRecyclerViewHolder<object>
    {
        private readonly Func<IPickerViewModel> _picker;

        public PickerItemViewHolder(View itemView, IAndroidBindingContext context, Func<IPickerViewModel> picker) : base(itemView, context)
        {
            _picker = picker;
            ItemView.Click += (_, _) => _picker().SelectedItem = DataContext;
        }

        private TextView NameTextView => FindViewById<TextView>(Resource.Id.text_row_name);

        private TextView ValueTextView => FindViewById<TextView>(Resource.Id.text_row_value);

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<object>, object> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            bindingSet.BindOneWay(NameTextView, (v, item) => v.Text = (item as IListOptionViewModel)?.Title ?? item?.ToString(), vm => vm)
                .BindOneWay(ValueTextView, (v, item) => v.Text = item != null && Equals(item, _picker?.Invoke()?.SelectedItem) ? "✓" : null, vm => vm);
        }
    }
}
