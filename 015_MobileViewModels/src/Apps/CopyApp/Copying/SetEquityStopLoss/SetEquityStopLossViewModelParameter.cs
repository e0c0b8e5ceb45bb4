namespace Mobile.ViewModels.Apps.CopyApp.Copying.SetEquityStopLoss;

/// <summary>
/// Navigation parameter for the equity stop-loss screen. Carries only the follower id, so the
/// screen can be restored from a back stack, where no follower instance is at hand.
/// </summary>
public class SetEquityStopLossViewModelParameter
{
    public long FollowerId { get; init; }

    /// <summary>
    /// Where the action menu was opened; the default when the screen comes from a back stack.
    /// </summary>
    public ActionMenuLocation ActionMenuLocation { get; init; }
}
