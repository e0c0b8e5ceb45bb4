using Android.Views;
using AndroidX.RecyclerView.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Plugins.PluginSettings;

namespace Mobile.Droid.miriNex.Views.Plugins.PluginSettings
{
    /// <summary>
    /// The Reorder sheet, opened from a plugin's settings sheet: the enabled plugins in their order, each row moved by
    /// dragging its handle; the drop is handed to the view model, which keeps the new order.
    /// </summary>
    public class PluginReorderBottomSheetFragment : BaseBottomSheetFragment<IPluginReorderBottomSheetViewModel>
    {
        private PluginReorderViewCallback? _callback;
        private ItemTouchHelper? _itemTouchHelper;

        protected override int LayoutId => Resource.Layout.PluginReorderBottomSheetFragment;

        protected override View CreateToolbarTitleView() => MobileStrings.ReorderPlugins.ToTextView(Context!);

        protected override View CreateToolbarRightView() => new View(Context);

        protected override void OnLayoutCreated()
        {
            base.OnLayoutCreated();

            // The helper has to exist before the list creates its first row, which takes it to start drags.
            _callback = new PluginReorderViewCallback(() => DataContext);
            _itemTouchHelper = new ItemTouchHelper(_callback);
            _itemTouchHelper.AttachToRecyclerView(PluginsRecyclerView);
        }

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<IPluginReorderBottomSheetViewModel>, IPluginReorderBottomSheetViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            PluginsRecyclerView.SetViewHolderCreator((itemView, context) => new PluginReorderItemViewHolder(itemView, context, _itemTouchHelper!));

            bindingSet.BindItemsSource(PluginsRecyclerView, vm => vm.PluginButtons);
        }

        protected override void OnLayoutDestroy()
        {
            _callback?.Dispose();
            _itemTouchHelper?.Dispose();
            base.OnLayoutDestroy();
        }

        private DecoratedRecyclerView PluginsRecyclerView => FindViewById<DecoratedRecyclerView>(Resource.Id.plugin_reorder_list)!;
    }
}
