/*
 * Shows one plugin's developer nickname and description in a bottom sheet titled with the
 * localized info string. InitializeAsync takes the plugin from its parameter, and both text
 * properties read through PluginInfo, so they return null until a plugin has been supplied.
 */
using System.Threading.Tasks;
using Core.Container;
using Mobile.Domain.Plugin;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Plugins.PluginSettings;
[Export(InstanceKind.FactoryMethod, typeof(IPluginInfoBottomSheetViewModel), typeof(PluginInfoBottomSheetViewModel))]
public sealed class PluginInfoBottomSheetViewModel : BottomSheetViewModelBase, IPluginInfoBottomSheetViewModel
{
    public PluginInfoBottomSheetViewModel(INavigationService navigationService, INavigationCommandFactory navigationCommandFactory)
        : base(navigationService, navigationCommandFactory)
    {
    }

    public IPluginInfo PluginInfo { get; private set; }

    public bool IsSecondInitializationAllowed => false;

    public Task InitializeAsync(object parameter)
    {
        // Any other parameter, including null, is ignored without error and leaves PluginInfo as
        // it was.
        if (parameter is IPluginInfo pluginInfo)
        {
            PluginInfo = pluginInfo;
        }
        return Task.CompletedTask;
    }

    public string DeveloperNickName => PluginInfo?.DeveloperNickName;

    public string Description => PluginInfo?.Description;

    public override string Title => MobileStrings.Info;

    public override string AnalyticScreenId => "PluginInfoBottomSheet";
}
