/*
 * Bottom sheet that hosts a plugin from Url at a given Height. It also exposes plugin info and
 * context menu items and sends plugin error analytics, and it is initializable.
 */
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Plugins.PluginBottomSheet
{
    public interface IPluginBottomSheetViewModel: IBottomSheetViewModel, IInitializableViewModel, IPluginInfoProvider, IContextMenuItemsViewModel, IPluginErrorAnalyticSender
    {
        public string Url { get; }
        float Height { get; }
    }
}
