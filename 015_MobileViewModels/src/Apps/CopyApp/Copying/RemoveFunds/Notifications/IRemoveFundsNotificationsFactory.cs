/*
 * Creates pop-up notifications for removing funds: one that reports a withdraw result, and four
 * tooltips for fees, the removal itself and equity stop-loss deactivation.
 */
using Mobile.Domain.Copy.Followers.FundsManagement;
using Mobile.Domain.PopupNotifications;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.RemoveFunds.Notifications;

public interface IRemoveFundsNotificationsFactory
{
    /// <summary>
    /// Besides the result, this takes the provider name, trader login, currency and amount.
    /// </summary>
    IPopupNotification CreateResultNotification(
        WithdrawInvestmentResult withdrawInvestmentResult,
        string strategyProviderName,
        long traderLogin,
        string depositCurrency,
        decimal amount);

    IPopupNotification CreatePerformanceFeeTooltipNotification();

    IPopupNotification CreateManagementFeeTooltipNotification();

    IPopupNotification CreateRemoveFundsTooltipNotification();

    IPopupNotification CreateDeactivateEquityStopLossTooltipNotification();
}
