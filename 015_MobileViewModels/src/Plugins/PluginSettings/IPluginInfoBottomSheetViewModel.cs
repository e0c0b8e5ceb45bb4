/*
 * Initializable bottom sheet that shows a plugin's info, the developer nickname and a description.
 */
using System;
using Mobile.Domain.Plugin;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Plugins.PluginSettings
{
    public interface IPluginInfoBottomSheetViewModel : IBottomSheetViewModel, IInitializableViewModel
    {
        IPluginInfo PluginInfo { get; }
        String DeveloperNickName { get; }
        String Description { get; }
    }
}
