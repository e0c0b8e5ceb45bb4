/*
 * Exposes the caption and description text of the equity stop-loss triggered notification.
 */
using Core.Container;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.PopupNotifications;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Extensions;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.SetEquityStopLoss.Notifications;

public interface IEquityStopLossTriggeredNotification
{
    string Caption { get; }
    string Description { get; }
}
