/*
 * Turns the outcome of an add-funds deposit into a popup notification. The title, message and kind
 * (success or error) are chosen by the result. It also offers an information popup for the amount
 * field. It is a singleton and keeps no state beyond the injected popup factory.
 */
using Core.Container;
using Mobile.Domain.Copy.Followers.FundsManagement;
using Mobile.Domain.PopupNotifications;
using Mobile.LocalizedStrings;
using System;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.AddFunds.Notifications
{
    [Export(InstanceKind.Singleton, typeof(IAddFundsResultsNotificationFactory))]
    public class AddFundsResultsNotificationFactory : IAddFundsResultsNotificationFactory
    {
        private readonly ISingleStatePopupNotificationFactory _popupNotificationFactory;

        public AddFundsResultsNotificationFactory(ISingleStatePopupNotificationFactory popupNotificationFactory) =>
            _popupNotificationFactory = popupNotificationFactory;

        /// <summary>
        /// Each known result maps to one notification, and any other enum value throws
        /// ArgumentOutOfRangeException. Only the success case uses the amount and currency.
        /// </summary>
        public IPopupNotification CreateResultNotification(DepositInvestmentResult depositInvestmentResult, string strategyProviderName, long? accountLogin, string depositCurrency, decimal amount)
        {
            return depositInvestmentResult switch
            {
                DepositInvestmentResult.FundsAdded => CreateFundsAddedNotification(strategyProviderName,
                    depositCurrency, amount, accountLogin),
                DepositInvestmentResult.NotEnoughBalance => CreateNotEnoughMoneyToAddFundsNotification(
                    strategyProviderName, accountLogin),
                DepositInvestmentResult.UnspecifiedError => CreateCantAddFundsNotification(strategyProviderName),
                _ => throw new ArgumentOutOfRangeException(nameof(depositInvestmentResult), depositInvestmentResult,
                    null)
            };
        }

        public IPopupNotification CreateAmountTooltipNotification()
        {
            var title = MobileStrings.Info;
            var message = MobileStrings.Copy_AddFunds_AmountInfoMessage;
            return _popupNotificationFactory.CreateInformation(title, message);
        }

        private IPopupNotification CreateFundsAddedNotification(string strategyProviderName, string depositCurrency,
            decimal amount, long? accountLogin)
        {
            string title = MobileStrings.Copy_AddFunds_FundsAdded;
            // Template arguments are {0} amount, {1} currency, {2} account login and {3} provider
            // name. A null account login is formatted as an empty string.
            string message = string.Format(MobileStrings.Copy_AddFunds_FundsAddedMessageTemplate,
                amount, depositCurrency, accountLogin, strategyProviderName);

            return _popupNotificationFactory.CreateSuccess(title, message);
        }

        private IPopupNotification CreateNotEnoughMoneyToAddFundsNotification(string strategyProviderName,
            long? accountLogin)
        {
            string title = MobileStrings.Copy_AddFunds_FundsNotAdded;
            // Here the order is provider name first and account login second, which differs from
            // the success template.
            string message = string.Format(MobileStrings.Copy_AddFunds_Failed_NotEnoughBalanceTemplate,
                strategyProviderName, accountLogin);

            return _popupNotificationFactory.CreateError(title, message);
        }

        private IPopupNotification CreateCantAddFundsNotification(string strategyProviderName)
        {
            string title = MobileStrings.Copy_AddFunds_FundsNotAdded;
            // This failure message uses only the provider name; the account login is not shown.
            string message =
                string.Format(MobileStrings.Copy_AddFunds_Failed_UnspecifiedErrorTemplate, strategyProviderName);

            return _popupNotificationFactory.CreateError(title, message);
        }
    }
}
