/*
 * Builds each popup the start copying screen can show, all through the single-state popup factory.
 * There is an information popup for a started copy that names the strategy provider, and an error
 * popup that carries the caller's description when the start failed. The rest are information
 * popups that explain the amount, a leverage mismatch, positions that open at once and the equity
 * stop loss. Each method returns a new popup, and showing it is up to the caller.
 */
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.PopupNotifications;
using Mobile.LocalizedStrings;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying.Notifications;

/// <summary>
/// The popups of the start copying screen: its outcome and the tooltips of its amount and warnings.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IStartCopyingNotificationsFactory))]
public sealed class StartCopyingNotificationsFactory : IStartCopyingNotificationsFactory
{
    private readonly ISingleStatePopupNotificationFactory _popupNotificationFactory;

    public StartCopyingNotificationsFactory(ISingleStatePopupNotificationFactory popupNotificationFactory)
    {
        _popupNotificationFactory = popupNotificationFactory;
    }

    /// <summary>
    /// The provider's Name fills the only placeholder of the success text; a null strategyProvider
    /// throws here.
    /// </summary>
    public IPopupNotification CreateCopyingStartedNotification(IStrategyProvider strategyProvider) =>
        _popupNotificationFactory.CreateInformation(MobileStrings.Copy_CopyingStarted,
                                                    string.Format(MobileStrings.Copy_YouHaveSuccessfullyStartedCopying_0_Strategy, strategyProvider.Name));

    /// <summary>
    /// The description becomes the body as given, under a fixed error title.
    /// </summary>
    public IPopupNotification CreateCopyingNotStartedNotification(string errorDescription) =>
        _popupNotificationFactory.CreateError(MobileStrings.Error_WithExclamationPoint, errorDescription);

    public IPopupNotification CreateAmountTooltipNotification() =>
        _popupNotificationFactory.CreateInformation(
            MobileStrings.Info, MobileStrings.Copy_AmountTooltipNotification_TheAmountOfFundsThatWillBeAllocatedFromSelectedAccountToCopyThisStrategy);

    /// <summary>
    /// Title and body are fixed strings; no actual leverage values are passed in or shown.
    /// </summary>
    public IPopupNotification CreateLeveragesMismatchNotification() =>
        _popupNotificationFactory.CreateInformation(
            MobileStrings.Copy_YourLeverageIsLessThanTheStrategyProviderLeverage,
            MobileStrings.Copy_ThereIsAChanceThatYourMarginWillNotBeEnoughToCopyAllTheTradesOfTheStrategyProvider);

    public IPopupNotification CreatePositionsWillImmediatelyOpenNotification() =>
        _popupNotificationFactory.CreateInformation(MobileStrings.Copy_CaptionAllTheOpenPositionsOfTheStrategyWillBeImmediatelyOpened,
                                                    MobileStrings.Copy_PositionsWillBeOpenedForYouWithTheCurrentMarketRates);

    public IPopupNotification CreateEquityStopLossWillBeAppliedNotification() =>
        _popupNotificationFactory.CreateInformation(MobileStrings.EquityStopLoss, MobileStrings.Copy_EquityStopLossTooltip);
}
