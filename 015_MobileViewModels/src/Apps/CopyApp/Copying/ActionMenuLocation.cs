namespace Mobile.ViewModels.Apps.CopyApp.Copying;

/// <summary>
/// Values are explicit, so default(ActionMenuLocation) is CopyingTab.
/// </summary>
public enum ActionMenuLocation
{
    CopyingTab = 0,
    FollowerDetailsScreen = 1,
    StrategyProviderDetails = 2,
    /// <summary>
    /// The follower card at the bottom of the copying tab.
    /// </summary>
    BottomSection = CopyingTab
}
