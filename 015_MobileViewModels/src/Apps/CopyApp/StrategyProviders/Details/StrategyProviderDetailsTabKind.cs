namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.Details;

/// <summary>
/// The tabs of the strategy provider details page, in the order StrategyProviderDetailsTabsProvider
/// creates them. Description is present only when the provider has a description.
/// </summary>
public enum StrategyProviderDetailsTabKind
{
    Overview,
    Description,
    Positions,
    History
}
