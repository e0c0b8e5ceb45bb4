namespace Mobile.ViewModels.Apps.CopyApp.Copying.RemoveFunds;

/// <summary>
/// Navigation parameter for the remove-funds screen. Carries only the follower id, so the screen
/// can be restored from a back stack, where no follower instance is at hand.
/// </summary>
public class RemoveFundsViewModelParameter
{
    public long FollowerId { get; init; }

    /// <summary>
    /// Where the action menu was opened; the default when the screen comes from a back stack.
    /// </summary>
    public ActionMenuLocation ActionMenuLocation { get; init; }
}
