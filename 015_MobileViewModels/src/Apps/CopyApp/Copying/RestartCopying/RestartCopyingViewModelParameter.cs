/*
 * Adds no members to the add-funds parameter it derives from, so it carries the same data under
 * its own type.
 */
using Mobile.Domain.Copy.Followers;
using Mobile.ViewModels.Apps.CopyApp.Copying.AddFunds;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.RestartCopying;

public class RestartCopyingViewModelParameter : AddFundsViewModelParameter {
    public RestartCopyingViewModelParameter() {
    }

    /// <summary>
    /// Passes the follower and menu location straight to the base constructor.
    /// </summary>
    public RestartCopyingViewModelParameter(IFollower follower, ActionMenuLocation actionMenuLocation) : base(follower, actionMenuLocation) {
    }
}
