/*
 * Popup shown when a follower's equity stop loss has fired, raised in the priority alert state.
 * Caption and description are fixed at construction, and the description names the strategy
 * provider taken from the follower.
 */
using Core.Container;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.PopupNotifications;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Extensions;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.SetEquityStopLoss.Notifications;

public class EquityStopLossTriggeredNotification : SingleStatePopupNotificationBase, IEquityStopLossTriggeredNotification
{
    public EquityStopLossTriggeredNotification(IFollower follower, IPopupNotificationService popupNotificationService)
        : base(popupNotificationService, PopupNotificationState.PriorityAlert)
    {
        var strategyProviderName = follower.GetStrategyProviderName();
        Caption = MobileStrings.EquityStopLossTriggered;
        Description = string.Format(MobileStrings.TheEquityStopLossFor__0__StrategyWasTriggered, strategyProviderName);
    }

    public override string Caption { get; }

    public override string Description { get; }
}
