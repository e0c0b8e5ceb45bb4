using System;
using System.Collections;
using System.Linq.Expressions;
using Android.Views;
using Core.Binding.BindingContext;
using Core.Binding.Converters;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.ViewModels.Chart.Settings.Parameters;

namespace Mobile.Droid.miriNex.Views.Bindables
{
    /// <summary>
    /// Parameter row picked from a drop-down: the parameter's name is the hint, the choices come
    /// from Items and the pick is written back through SelectedItem. The expressions are read while
    /// the base constructor binds, so they must not depend on fields of the derived holder.
    /// </summary>
    public abstract class DropDownParameterRecyclerViewHolder<TViewModel, TItem> : BaseRecyclerViewHolder<TViewModel>
        where TViewModel : class, INamedParameterViewModel
    {
        protected DropDownParameterRecyclerViewHolder(View itemView, IAndroidBindingContext context)
            : base(itemView, context)
        {
        }

        protected abstract Expression<Func<TViewModel, IEnumerable>> Items { get; }

        protected abstract Expression<Func<TViewModel, object>> SelectedItem { get; }

        protected virtual string GetItemText(TItem item) => item?.ToString() ?? string.Empty;

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<TViewModel>, TViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            var converter = new ItemTextConverter(GetItemText);
            // The list rows and the field text use the same text for an item.
            DropDown.Setup((inflater, dataContext, parent, layoutId) => PlainTextSpinnerItemView<TItem, TItem>.CreateAndInitialize(inflater, dataContext, parent, layoutId, item => item, converter),
                item => item is TItem typedItem ? GetItemText(typedItem) : string.Empty);

            bindingSet
                .BindOneWay(DropDown, (v, value) => v.SetHint(value), vm => vm.Name)
                .BindItemsSourceAndSelectedItem(DropDown, Items, SelectedItem);
        }

        private TextInputLayoutDropDown DropDown => FindViewById<TextInputLayoutDropDown>(Resource.Id.ParameterDropDown);

        private sealed class ItemTextConverter : ValueConverter<TItem, string>
        {
            private readonly Func<TItem, string> _getText;

            public ItemTextConverter(Func<TItem, string> getText)
            {
                _getText = getText;
            }

            protected override string TypedConvert(TItem value, object parameter) => _getText(value);
        }
    }
}
