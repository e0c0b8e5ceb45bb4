using Mobile.Domain.Copy.StrategyProviders;
using Mobile.ViewModels.Base.Tabs;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.Details;

/// <summary>
/// The tabbed details page of one strategy provider.
/// </summary>
public interface IStrategyProviderDetailsTabbedViewModel : ITabbedPageViewModel
{
    /// <summary>
    /// Null until the strategy provider has been loaded.
    /// </summary>
    IStrategyProvider StrategyProvider { get; }
}
