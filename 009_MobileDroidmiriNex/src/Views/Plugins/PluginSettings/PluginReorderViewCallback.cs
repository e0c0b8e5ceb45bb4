using System;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView.Listeners;
using Mobile.ViewModels.Plugins.PluginSettings;
using static Core.Tools.InfrastructureServices;

namespace Mobile.Droid.miriNex.Views.Plugins.PluginSettings
{
    /// <summary>
    /// Drag-to-reorder callback of the Reorder sheet: a dropped row's first and last index go to the sheet's view
    /// model on the main thread.
    /// </summary>
    public class PluginReorderViewCallback : DecoratedRecyclerViewRearrangeCallbackBase
    {
        private readonly Func<IPluginReorderBottomSheetViewModel?> _viewModel;

        public PluginReorderViewCallback(Func<IPluginReorderBottomSheetViewModel?> viewModel)
        {
            _viewModel = viewModel;
        }

        protected override void ReallyMoved(DecoratedRecyclerViewBase recyclerView, int dragIndex, int dropIndex)
        {
            var vm = _viewModel();
            MainThreadDispatcher.ExecuteAsync(() => vm?.MoveItem(dragIndex, dropIndex), nameof(PluginReorderViewCallback) + "." + nameof(ReallyMoved));
        }
    }
}
