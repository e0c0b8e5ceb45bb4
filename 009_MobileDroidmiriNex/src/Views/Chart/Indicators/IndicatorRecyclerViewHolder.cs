/*
 * Binds one indicator row to its view model: name and parameter text, the remove command,
 * expand/collapse on tap, and the expand icon's image and opacity. It also lets the user drag the
 * row by its handle image through the ItemTouchHelper passed in by the creator. The touch handler
 * is attached when the row enters the window and removed when it leaves, so subscriptions stay
 * paired across recycling.
 */
using System;
using System.Linq.Expressions;
using Android.Content.Res;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Chart.IndicatorList;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Trades;
using Core.Binding.BindingContext;
using Core.Binding.Core;
using PopupMenu = AndroidX.AppCompat.Widget.PopupMenu;

namespace Mobile.Droid.miriNex.Views.Chart.Indicators
{
    public class IndicatorRecyclerViewHolder : BaseRecyclerViewHolder<IIndicatorItemViewModel>
    {
        private readonly ItemTouchHelper _itemTouchHelper;

        public IndicatorRecyclerViewHolder(View itemView, IAndroidBindingContext context, ItemTouchHelper itemTouchHelper)
            : base(itemView, context)
        {
            _itemTouchHelper = itemTouchHelper;
        }

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<IIndicatorItemViewModel>, IIndicatorItemViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            // The drag handle gets inverted visibility on IsExpanded, so it is shown only while
            // collapsed; this matches the touch check below, which refuses to drag an expanded
            // row.
            bindingSet
                .BindText(NameTextView, vm => vm.Name)
                .BindText(ParametersTextView, vm => vm.Parameters)
                .BindVisibility(ParametersTextView, vm => vm.Parameters, StringEmptyToInvisibleConverter.Instance)
                .BindClickAndEnability(RemoveIndicatorView, vm => vm.RemoveCommand)
                .BindClickAndEnability(ClickableView, vm => vm.ToggleIsExpandedCommand)
                .BindDrawableId(ExpandImageView, vm => vm.IsExpanded, IsExpandedToImageIdConverter.Instance)
                .BindProperty(ExpandImageView, v => v.Alpha, vm => vm.IsExpanded, IsExpandedToOpacityConverter.Instance)
                .BindInvertedVisibility(DragAndDropImageView, vm => vm.IsExpanded);
        }

        public override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();

            // Subscribing here rather than in the constructor keeps it balanced with the
            // unsubscribe in OnDetachedFromWindow.
            DragAndDropImageView.Touch += OnDragAndDropImageTouch;
        }

        public override void OnDetachedFromWindow()
        {
            DragAndDropImageView.Touch -= OnDragAndDropImageTouch;

            base.OnDetachedFromWindow();
        }

        private void OnDragAndDropImageTouch(object sender, View.TouchEventArgs e)
        {
            // A null e.Event makes the comparison false, so nothing happens; only the initial Down
            // starts a drag, and DataContext is read at touch time.
            if (e.Event?.Action == MotionEventActions.Down && !DataContext.IsExpanded)
            {
                // Hands this holder to the ItemTouchHelper, which then follows the finger for the
                // rest of the gesture.
                _itemTouchHelper.StartDrag(this);
            }
        }

        #region Views gathering
        /// <summary>
        /// Each access calls FindViewById again; the results are not kept in fields.
        /// </summary>
        private TextView NameTextView => FindViewById<TextView>(Resource.Id.Name);
        private TextView ParametersTextView => FindViewById<TextView>(Resource.Id.Parameters);
        private View RemoveIndicatorView => FindViewById<View>(Resource.Id.RemoveIndicator);

        private ImageView ExpandImageView => FindViewById<ImageView>(Resource.Id.ExpandImage);
        private View ClickableView => FindViewById<View>(Resource.Id.Clickable);
        private ImageView DragAndDropImageView => FindViewById<ImageView>(Resource.Id.DragAndDropImageView);
        #endregion
    }
}
