/*
 * Creates start copying pop-ups: a started notice for a strategy provider, a not-started notice
 * that carries an error description, and tooltips about the amount, leverage mismatch, positions
 * opening at once and equity stop-loss.
 */
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.PopupNotifications;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying.Notifications;

public interface IStartCopyingNotificationsFactory
{
    IPopupNotification CreateCopyingStartedNotification(IStrategyProvider strategyProvider);

    IPopupNotification CreateCopyingNotStartedNotification(string errorDescription);

    IPopupNotification CreateAmountTooltipNotification();

    IPopupNotification CreateLeveragesMismatchNotification();

    IPopupNotification CreatePositionsWillImmediatelyOpenNotification();

    IPopupNotification CreateEquityStopLossWillBeAppliedNotification();
}
