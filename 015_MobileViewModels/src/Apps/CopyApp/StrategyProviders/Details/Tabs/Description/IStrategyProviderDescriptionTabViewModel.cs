using Mobile.ViewModels.Base.Tabs;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.Details.Tabs.Description;

/// <summary>
/// The description tab of a strategy provider's details: the provider's own text about the strategy.
/// </summary>
public interface IStrategyProviderDescriptionTabViewModel : ITabViewModel
{
    string Description { get; }
}
