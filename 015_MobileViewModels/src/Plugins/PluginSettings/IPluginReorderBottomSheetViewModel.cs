/*
 * Initializable bottom sheet for reordering the plugin buttons held in a UIThreadCollection.
 */
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Plugins.PluginsPanel;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Plugins.PluginSettings
{
    public interface IPluginReorderBottomSheetViewModel : IBottomSheetViewModel, IInitializableViewModel
    {
        UIThreadCollection<IPluginButtonViewModel> PluginButtons { get; }

        /// <summary>
        /// fromIndex and toIndex are positions in PluginButtons.
        /// </summary>
        void MoveItem(int fromIndex, int toIndex);
    }
}
