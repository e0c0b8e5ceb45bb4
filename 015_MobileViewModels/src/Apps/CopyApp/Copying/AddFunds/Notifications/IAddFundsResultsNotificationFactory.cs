/*
 * Builds popup notifications for adding funds: one for a deposit result with provider name,
 * optional account login, currency and amount, and one for the amount tooltip.
 */
using Mobile.Domain.Copy.Followers.FundsManagement;
using Mobile.Domain.PopupNotifications;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.AddFunds.Notifications
{
    public interface IAddFundsResultsNotificationFactory
    {
        /// <summary>
        /// accountLogin is nullable, so a result notification can be built without a login.
        /// </summary>
        IPopupNotification CreateResultNotification(
            DepositInvestmentResult depositInvestmentResult,
            string strategyProviderName,
            long? accountLogin,
            string depositCurrency,
            decimal amount);

        IPopupNotification CreateAmountTooltipNotification();
    }
}
