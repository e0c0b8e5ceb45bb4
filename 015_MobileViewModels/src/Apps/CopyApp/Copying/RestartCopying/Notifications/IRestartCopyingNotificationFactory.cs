/*
 * Extends the add funds result notifications with two restart pop-ups: one for a restart that
 * cannot happen and one that confirms the restart for a follower.
 */
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.PopupNotifications;
using Mobile.ViewModels.Apps.CopyApp.Copying.AddFunds.Notifications;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.RestartCopying.Notifications;

public interface IRestartCopyingNotificationFactory : IAddFundsResultsNotificationFactory
{
    IPopupNotification CreateCannotRestartCopyingNotification();

    IPopupNotification CreateCopyingRestartedNotification(IFollower follower);
}
