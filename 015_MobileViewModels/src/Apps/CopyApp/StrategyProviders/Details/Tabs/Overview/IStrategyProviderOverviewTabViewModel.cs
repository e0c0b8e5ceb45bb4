using Mobile.ViewModels.Apps.CopyApp.Copying.ActionMenu.MenuItems;
using Mobile.ViewModels.Base.Tabs;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.Details.Tabs.Overview;

/// <summary>
/// The overview tab of a strategy provider's details: the details and followers cards and the start-copying action.
/// </summary>
public interface IStrategyProviderOverviewTabViewModel : ITabViewModel
{
    IStrategyProviderDetailsCardViewModel DetailsCard { get; }

    IStrategyProviderFollowersCardViewModel FollowersCard { get; }

    IStartCopyingMenuItemViewModel StartCopying { get; }
}
