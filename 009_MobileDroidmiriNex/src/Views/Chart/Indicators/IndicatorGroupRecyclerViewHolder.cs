/*
 * Row for a movable indicator group. It shows the name once, wires the remove control to
 * RemoveCommand, and starts a drag from its handle image. The ItemTouchHelper it receives is the
 * one the fragment attached to the list, so a drag started here is checked by the same callback
 * that validates group moves.
 */
using System;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Core.Binding.Bindings;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Chart.IndicatorList;

namespace Mobile.Droid.miriNex.Views.Chart.Indicators
{
    public class IndicatorGroupRecyclerViewHolder : BaseRecyclerViewHolder<IIndicatorGroupViewModel>
    {
        /// <summary>
        /// Passed in by the item template selector. The row only ever calls StartDrag on it.
        /// </summary>
        private readonly ItemTouchHelper _itemTouchHelper;

        #region Controls

        private TextView NameTextView => FindViewById<TextView>(Resource.Id.NameTextView);

        private View RemoveView => FindViewById<View>(Resource.Id.RemoveView);

        private ImageView DragAndDropImageView => FindViewById<ImageView>(Resource.Id.DragAndDropImageView);

        #endregion

        #region Constructors

        public IndicatorGroupRecyclerViewHolder(View itemView, IAndroidBindingContext context, ItemTouchHelper itemTouchHelper)
            : base(itemView, context)
        {
            _itemTouchHelper = itemTouchHelper;
        }

        #endregion

        #region Methods

        protected override void CreateBindings(View view, Core.Binding.BindingContext.BindingDescriptionSet<BaseRecyclerViewHolder<IIndicatorGroupViewModel>, IIndicatorGroupViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            bindingSet.BindText(NameTextView, vm => vm.Name, BindingMode.OneTime)
                      .BindClick(RemoveView, vm => vm.RemoveCommand);
        }

        public override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();

            // The handler is added on attach and removed on detach. A recycled row that attaches
            // again therefore holds only one subscription.
            DragAndDropImageView.Touch += OnDragAndDropImageTouch;
        }

        public override void OnDetachedFromWindow()
        {
            DragAndDropImageView.Touch -= OnDragAndDropImageTouch;
            base.OnDetachedFromWindow();
        }

        private void OnDragAndDropImageTouch(object? sender, View.TouchEventArgs e)
        {
            // Only the initial press starts a drag. Move and up events, and a missing event, are
            // ignored.
            if (e.Event?.Action != MotionEventActions.Down)
                return;

            // Starts the drag straight from the handle, with no long press. The callback then
            // decides where the group may land.
            _itemTouchHelper.StartDrag(this);
        }

        #endregion
    }
}
