/*
 * Filter entry for the strategy provider toolbar. Navigation to StrategyProvidersFilterViewModel
 * and the Filter kind are handled by NavigationToolbarItemBase; this class adds only the localized
 * title.
 */
using Core.Container;
using Mobile.ViewModels.Apps.CopyApp.StrategyProviders.List.Filter;
using Mobile.ViewModels.Base.TabToolbarItems;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Services.Navigation;
using Mobile.LocalizedStrings;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.List.TabToolbarItems;

[Export(InstanceKind.Dependency, typeof(IStrategyProvidersFilterToolbarItemViewModel))]
public class StrategyProvidersFilterToolbarItemViewModel : NavigationToolbarItemBase<StrategyProvidersFilterViewModel>,
    IStrategyProvidersFilterToolbarItemViewModel
{
    /// <summary>
    /// Hands the Filter kind and the navigation services to the base, which builds the command.
    /// </summary>
    public StrategyProvidersFilterToolbarItemViewModel(INavigationService navigationService, INavigationCommandFactory navigationCommandFactory) :
        base(TabToolbarItemKind.Filter, navigationService, navigationCommandFactory)
    {
    }

    public override string Title => MobileStrings.StrategyProvidersFilterViewModel_FilterStrategies;
}
