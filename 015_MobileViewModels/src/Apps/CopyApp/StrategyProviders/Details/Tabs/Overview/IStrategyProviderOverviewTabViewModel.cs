using Mobile.ViewModels.Base.Tabs;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.Details.Tabs.Overview;

/// <summary>
/// The overview tab of a strategy provider's details.
/// </summary>
public interface IStrategyProviderOverviewTabViewModel : ITabViewModel
{
}
