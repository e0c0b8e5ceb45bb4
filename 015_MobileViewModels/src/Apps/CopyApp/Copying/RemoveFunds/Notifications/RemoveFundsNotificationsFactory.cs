/*
 * Builds the popups shown around removing funds from a copy trading account: a result popup chosen
 * from the withdrawal outcome, and fixed information tooltips. The injected single-state factory
 * makes every popup in its success, error or information form. The result texts are filled from
 * the login, amount, currency and strategy provider name passed by the caller.
 */
using System;
using Mobile.LocalizedStrings;
using Mobile.Domain.Copy.Followers.FundsManagement;
using Mobile.Domain.PopupNotifications;
using Core.Container;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.RemoveFunds.Notifications
{
    /// <summary>
    /// Easily creates different notifications in one place
    /// </summary>
    [Export(InstanceKind.SingleInstance, typeof(IRemoveFundsNotificationsFactory))]
    public class RemoveFundsNotificationsFactory : IRemoveFundsNotificationsFactory
    {
        private readonly ISingleStatePopupNotificationFactory _popupNotificationFactory;

        public RemoveFundsNotificationsFactory(
            ISingleStatePopupNotificationFactory popupNotificationFactory)
        {
            _popupNotificationFactory = popupNotificationFactory;
        }

        /// <summary>
        /// Removed yields a success popup, and the two failure outcomes yield error popups that
        /// mention only the login. The strategy name, currency and amount are used only on success.
        /// </summary>
        public IPopupNotification CreateResultNotification(
            WithdrawInvestmentResult withdrawInvestmentResult,
            string strategyProviderName,
            long traderLogin,
            string depositCurrency,
            decimal amount)
        {
            switch (withdrawInvestmentResult)
            {
                case WithdrawInvestmentResult.Removed:
                    return CreateFundsRemovedNotification(amount, strategyProviderName, depositCurrency, traderLogin);
                case WithdrawInvestmentResult.InsufficientFundsToRemoveFunds:
                    return CreateInsufficientFundsToRemoveFundsNotification(traderLogin);
                case WithdrawInvestmentResult.CantRemoveFunds:
                    return CreateCantRemoveFundsNotification(traderLogin);
                default:
                    // Any other outcome throws, with the parameter name and the actual value
                    // attached.
                    throw new ArgumentOutOfRangeException("withdrawInvestmentResult", withdrawInvestmentResult, null);
            }
        }

        public IPopupNotification CreatePerformanceFeeTooltipNotification()
        {
            // All four tooltips share this caption and differ only in their description text.
            var caption = MobileStrings.Info;
            var description =
                MobileStrings.TheAmountOfUnrealizedPerformanceFeeThatWillBeRealizedUponWithdrawalOfFunds;

            return _popupNotificationFactory.CreateInformation(caption, description);
        }

        public IPopupNotification CreateManagementFeeTooltipNotification()
        {
            var caption = MobileStrings.Info;
            var description =
                MobileStrings.TheAmountOfUnrealizedManagementFeeThatWillBeRealizedUponWithdrawalOfFunds;

            return _popupNotificationFactory.CreateInformation(caption, description);
        }

        public IPopupNotification CreateRemoveFundsTooltipNotification()
        {
            var caption = MobileStrings.Info;
            var description = MobileStrings.Copy_RemoveFundsInfoButton;

            return _popupNotificationFactory.CreateInformation(caption, description);
        }

        public IPopupNotification CreateDeactivateEquityStopLossTooltipNotification()
        {
            var caption = MobileStrings.Info;
            var description =
                MobileStrings.AfterWithdrawalOfFundsYourEquityWillBeBelowEquityStopLossLevelThereforeEquityStopLossWillBeRemoved;

            return _popupNotificationFactory.CreateInformation(caption, description);
        }

        private IPopupNotification CreateCantRemoveFundsNotification(long traderLogin)
        {
            var caption = MobileStrings.FundsNotRemoved;
            // The login fills placeholder 0; no format provider is passed, so string.Format
            // formats the number with the current culture.
            var description = string.Format(MobileStrings.Copy_FundsNotRemoved_FailedToRemoveFundsFromYourCopyTradingAccount__0, traderLogin);

            return _popupNotificationFactory.CreateError(caption, description);
        }

        private IPopupNotification CreateInsufficientFundsToRemoveFundsNotification(long traderLogin)
        {
            var caption = MobileStrings.FundsNotRemoved;
            // Same caption as the failure above; only the description tells lack of funds apart
            // from a general failure.
            var description = string.Format(MobileStrings.Copy_FundsNotRemoved_NotEnoughFundsOnYourCopyTradingAccount__0, traderLogin);

            return _popupNotificationFactory.CreateError(caption, description);
        }

        private IPopupNotification CreateFundsRemovedNotification(decimal amount, string strategyProviderName, string depositCurrency, long traderLogin)
        {
            var caption = MobileStrings.FundsRemoved;
            // Arguments fill the placeholders in this order: amount as 0, currency as 1, login as
            // 2 and provider name as 3. For example, 250.5, USD and login 12345 fill 0 to 2. The
            // amount's decimal separator follows the current culture.
            var description = string.Format(MobileStrings.Copy_FundsRemoved__0__1__Successfully_FromAccount__2__The__3__Strategy, amount, depositCurrency, traderLogin, strategyProviderName);

            // Removal is the only outcome shown as a success popup.
            return _popupNotificationFactory.CreateSuccess(caption, description);
        }
    }
}
