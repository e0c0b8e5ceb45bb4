using Mobile.ViewModels.Base.Tabs;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.Details.Tabs.Description;

/// <summary>
/// The description tab of a strategy provider's details, present when the provider has a
/// description.
/// </summary>
public interface IStrategyProviderDescriptionTabViewModel : ITabViewModel
{
}
