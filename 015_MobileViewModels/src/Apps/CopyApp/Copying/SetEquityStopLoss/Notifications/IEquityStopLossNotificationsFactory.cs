/*
 * Turns the result of setting the equity threshold into a pop-up, given the strategy provider
 * name, the deposit currency and its number of digits.
 */
using Mobile.Domain.Copy.Followers.FundsManagement.EquityStopLoss;
using Mobile.Domain.PopupNotifications;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.SetEquityStopLoss.Notifications;

public interface IEquityStopLossNotificationsFactory
{
    IPopupNotification CreateResultNotification(
        SetEquityThresholdResult setEquityThresholdResult, 
        string strategyProviderName, 
        string depositCurrency,
        int currencyDigits);
}
