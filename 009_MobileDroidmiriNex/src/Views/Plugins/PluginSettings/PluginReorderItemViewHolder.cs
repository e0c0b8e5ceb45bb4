/*
 * A row holder for the reorder list that binds a plugin's title and icon and starts a drag by hand
 * when the drag handle is pressed. The ItemTouchHelper shared by the list is passed in by whoever
 * creates the holder. The touch handler is attached once in the constructor, so it serves every
 * view model the recycled row later shows.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Core.Binding.BindingContext;
using Core.Tools.Extensions;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.ViewModels.Plugins.PluginsPanel;

namespace Mobile.Droid.miriNex.Views.Plugins.PluginSettings
{
    /// <summary>
    /// One row of the Reorder sheet: the plugin's icon and title, and the handle whose touch starts a drag of the row.
    /// </summary>
    public class PluginReorderItemViewHolder : BaseRecyclerViewHolder<IPluginButtonViewModel>
    {
        /// <summary>
        /// This is the list's helper, which performs the actual move; this holder only asks it to
        /// start a drag for itself.
        /// </summary>
        private readonly ItemTouchHelper _itemTouchHelper;

        public PluginReorderItemViewHolder(View itemView, IAndroidBindingContext context, ItemTouchHelper itemTouchHelper)
            : base(itemView, context)
        {
            _itemTouchHelper = itemTouchHelper;
            // Hooked once for the holder's life, not per binding, so rebinding a recycled row does
            // not add handlers.
            DragHandleImageView.Touch += OnDragHandleTouch;
        }

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<IPluginButtonViewModel>, IPluginButtonViewModel> bindingSet)
        {
            bindingSet.BindText(TitleTextView, vm => vm.Title)
                .BindImageFromByteArray(IconImageView, vm => vm.IconBytes);
        }

        private void OnDragHandleTouch(object? sender, View.TouchEventArgs e)
        {
            // Only the finger-down event starts a drag; move and up events on the handle do
            // nothing here.
            if (e.Event?.Action == MotionEventActions.Down)
                _itemTouchHelper.StartDrag(this);
        }

        private TextView TitleTextView => ItemView.FindViewById<TextView>(Resource.Id.title_textview).NotNull();
        private ImageView IconImageView => ItemView.FindViewById<ImageView>(Resource.Id.plugin_icon_imageview).NotNull();
        private ImageView DragHandleImageView => ItemView.FindViewById<ImageView>(Resource.Id.drag_and_drop_image_view).NotNull();
    }
}
