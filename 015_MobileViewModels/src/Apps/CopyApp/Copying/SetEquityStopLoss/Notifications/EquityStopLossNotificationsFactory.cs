/*
 * Builds the popup notification shown after an attempt to set or remove an equity stop loss for a
 * strategy. The result code selects one of four messages: success with the new level, removal, an
 * invalid threshold, or a general failure. The two failures become error notifications and the two
 * successes become information notifications, and each one puts the strategy provider name in its
 * text.
 */
using System;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Copy.Followers.FundsManagement.EquityStopLoss;
using Mobile.Domain.PopupNotifications;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Instrumentation.Formatting;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.SetEquityStopLoss.Notifications;

[Export(InstanceKind.Factory, typeof(IEquityStopLossNotificationsFactory))]
public class EquityStopLossNotificationsFactory : IEquityStopLossNotificationsFactory
{
    private readonly ISingleStatePopupNotificationFactory _popupNotificationFactory;

    public EquityStopLossNotificationsFactory(ISingleStatePopupNotificationFactory popupNotificationFactory)
    {
        _popupNotificationFactory = popupNotificationFactory;
    }

    public IPopupNotification CreateResultNotification(SetEquityThresholdResult setEquityThresholdResult, string strategyProviderName, string depositCurrency, int currencyDigits)
    {
        IPopupNotification notification;
        // Each known code maps to one builder. Any other value, such as an undefined number cast
        // to the enum, throws ArgumentOutOfRangeException instead of showing nothing.
        switch (setEquityThresholdResult.Code)
        {
            case SetEquityThresholdResultCode.Updated:
                // Only this branch uses the deposit currency and digits, because only the updated
                // message shows an amount.
                notification = CreateEquityStopLossUpdatedNotification(setEquityThresholdResult, strategyProviderName, depositCurrency, currencyDigits);
                break;
            case SetEquityThresholdResultCode.Removed:
                notification = CreateEquityStopLossRemovedNotification(strategyProviderName);
                break;
            case SetEquityThresholdResultCode.InvalidThreshold:
                notification = CreateInvalidEquityThresholdNotification(strategyProviderName);
                break;
            case SetEquityThresholdResultCode.Failure:
                notification = CreateCantSetEquityStopLossNotification(strategyProviderName);
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(SetEquityThresholdResultCode), setEquityThresholdResult.Code, String.Empty);
        }

        return notification;
    }

    private IPopupNotification CreateCantSetEquityStopLossNotification(string strategyProviderName)
    {
        var caption = MobileStrings.EquityStopLossNotSet;
        // Both failure builders share the same caption and differ only in the description, so the
        // user can tell an invalid level from an unknown error.
        var description = string.Format(MobileStrings.FailedToSetTheEquityStopLossFor_0_StrategyUnknownError, strategyProviderName);
        return _popupNotificationFactory.CreateError(caption, description);
    }

    private IPopupNotification CreateInvalidEquityThresholdNotification(string strategyProviderName)
    {
        string caption = MobileStrings.EquityStopLossNotSet;
        string description = string.Format(MobileStrings.ESLStrings_FailedToSetTheEquityStopLossFor_0_StrategyInvalidThresholdLevel, strategyProviderName);

        return _popupNotificationFactory.CreateError(caption, description);
    }

    private IPopupNotification CreateEquityStopLossRemovedNotification(string strategyProviderName)
    {
        // Removal has no amount to show, so only the provider name is formatted into the text.
        string caption = MobileStrings.EquityStopLossRemoved;
        string description = string.Format(MobileStrings.ESLStrings_EquityStopLossFor_0_StrategySuccessfullyRemoved, strategyProviderName);

        return _popupNotificationFactory.CreateInformation(caption, description);
    }

    private IPopupNotification CreateEquityStopLossUpdatedNotification(SetEquityThresholdResult setEquityThresholdResult,
        string strategyProviderName, string depositCurrency, int currencyDigits)
    {
        var caption = MobileStrings.EquityStopLossSet;
        // Placeholder 0 takes the provider name, 1 takes the threshold formatted with
        // currencyDigits decimals and a group separator, and 2 takes the deposit currency.
        var description = string.Format(
            MobileStrings.EquityStopLossFor_0_StrategySetAtTheLevelOf_1_2,
            strategyProviderName,
            setEquityThresholdResult.EquityThreshold
                .NotNull()
                .FormatMoneyWithPrecisionAndGroupSeparator(currencyDigits),
            depositCurrency);

        return _popupNotificationFactory.CreateInformation(caption, description);
    }
}
