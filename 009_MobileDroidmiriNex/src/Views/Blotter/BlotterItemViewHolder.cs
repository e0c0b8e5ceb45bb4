/*
 * Shows a blotter row that has no dedicated layout, binding its item type name and its time text
 * into two text views.
 */
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Apps.Blotter.Items;

namespace Mobile.Droid.miriNex.Views.Blotter
{
    /// <summary>
    /// The plain blotter row: the event's kind and its time.
    /// </summary>
    public class BlotterItemViewHolder : BaseRecyclerViewHolder<IBlotterItemViewModel>
    {
        private TextView TitleTextView => FindViewById<TextView>(Resource.Id.title_text_view);
        private TextView TimeTextView => FindViewById<TextView>(Resource.Id.time_text_view);

        public BlotterItemViewHolder(View view, IAndroidBindingContext context)
            : base(view, context)
        {
        }

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<IBlotterItemViewModel>, IBlotterItemViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            // The title is ItemType's enum member name from ToString, not a localized string.
            bindingSet.BindText(TitleTextView, vm => vm.ItemType, type => type.ToString())
                .BindText(TimeTextView, vm => vm.TimeViewModel.Value);
        }
    }
}
