/*
 * Builds the warning view models of the copying screens and maps each start rule kind to its
 * localized message. Rule warnings and the positions-open notice are plain warnings. The equity
 * stop loss warning is a dedicated view model that gets its own value source for the selected
 * account. The factory is a singleton and holds no per-screen state, so each call returns a new
 * warning that the caller must dispose.
 */
using System;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.Validation;
using Mobile.Domain.Copy.Followers.FundsManagement.EquityStopLoss;
using Mobile.Domain.PopupNotifications;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying.Notifications;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying.Warnings;

/// <summary>
/// The warnings of the start and restart copying screens, and the message of each start rule. The leverage warning
/// and the two notices carry a tooltip.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IWarningViewModelFactory))]
public sealed class WarningViewModelFactory : IWarningViewModelFactory
{
    private readonly IEquityStopLossValueSourceFactory _equityStopLossValueSourceFactory;
    private readonly IMobileRelayCommandFactory _mobileRelayCommandFactory;
    private readonly IStartCopyingNotificationsFactory _notificationsFactory;

    public WarningViewModelFactory(IStartCopyingNotificationsFactory notificationsFactory,
                                   IMobileRelayCommandFactory mobileRelayCommandFactory,
                                   IEquityStopLossValueSourceFactory equityStopLossValueSourceFactory)
    {
        _notificationsFactory = notificationsFactory;
        _mobileRelayCommandFactory = mobileRelayCommandFactory;
        _equityStopLossValueSourceFactory = equityStopLossValueSourceFactory;
    }

    public IWarningViewModel CreateWarningViewModel(StartCopyRuleKind startCopyRuleKind)
    {
        // Only the leverage mismatch warning gets a tooltip; every other rule kind passes a null
        // tooltip factory.
        Func<IPopupNotification>? tooltip = startCopyRuleKind == StartCopyRuleKind.AccountLeverageShouldBeEqualToStrategyProviderLeverageWarning
            ? _notificationsFactory.CreateLeveragesMismatchNotification
            : null;
        // The message text is fixed at creation, so a culture change needs new warnings; the
        // warnings list rebuilds them for that reason.
        return new WarningViewModel(GetMessage(startCopyRuleKind), false, tooltip, _mobileRelayCommandFactory);
    }

    /// <summary>
    /// The tooltip is passed as a method group, so a new notification is created each time the
    /// tooltip is opened.
    /// </summary>
    public IWarningViewModel CreatePositionsWillImmediatelyOpenWarningViewModel() =>
        new WarningViewModel(MobileStrings.Copy_AllTheOpenPositionsOfTheStrategyWillBeImmediatelyOpened, false,
                             _notificationsFactory.CreatePositionsWillImmediatelyOpenNotification, _mobileRelayCommandFactory);

    /// <summary>
    /// Each call creates a new minimum equity stop loss source for the given account provider, and
    /// the returned warning disposes it.
    /// </summary>
    public IWarningViewModel CreateEquityStopLossWillBeAppliedWarning(ISelectedAccountProvider selectedAccountProvider) =>
        new EquityStopLossWillBeAppliedWarningViewModel(
            _equityStopLossValueSourceFactory.CreateMinEquityStopLossValueSourceForSelectedAccount(selectedAccountProvider),
            selectedAccountProvider, _notificationsFactory.CreateEquityStopLossWillBeAppliedNotification, _mobileRelayCommandFactory);

    /// <summary>
    /// Rule kinds name the condition that must hold, while the message describes the violation:
    /// StrategyIsNotCopiedYet, for example, yields the text saying the strategy is already being
    /// copied. The default arm catches every kind not listed, so any such kind gets the text about
    /// the previous copy still stopping.
    /// </summary>
    public string GetMessage(StartCopyRuleKind startCopyRuleKind) => startCopyRuleKind switch
    {
        StartCopyRuleKind.CanCopyOnlyStartedStrategies => MobileStrings.Copy_YouAreNotAllowedToCopyStrategyThatAreNotStartedYet,
        StartCopyRuleKind.CanCopyIfCopyingIsEnabledForParentAccount =>
            MobileStrings.Copy_CopyTradingIsDisabledForYourAccountPleaseContactYourBrokerToGetFullAccessToCTraderCopyFeatures,
        StartCopyRuleKind.StrategyIsNotCopiedYet => MobileStrings.Copy_YouAreAlreadyCopyingThisStrategy,
        StartCopyRuleKind.GuestMemberBrokersCantCopyStrategies => MobileStrings.Copy_YouCannotCopyAnyStrategiesBecauseYourBrokerIsAGuestMemberBroker,
        StartCopyRuleKind.UnknownMemberBrokersCantCopyStrategies => MobileStrings.Copy_YouCannotCopyAnyStrategiesBecauseTheBrokerServiceIsInactive,
        StartCopyRuleKind.DemoMemberBrokerCanCopyOnlyFreeStrategies => MobileStrings.Copy_YouCanOnlyCopyFreeStrategiesBecauseYourBrokerIsADemoMemberBroker,
        StartCopyRuleKind.IsolatedBrokerCanCopyOnlyOwnStrategies =>
            MobileStrings.Copy_YouAreNotAllowedToCopyStrategiesThatBelongToStrategyProvidersOfOtherBrokersBecauseYourBrokerIsAnIsolatedMemberBroker,
        StartCopyRuleKind.CantCopyIsolatedStrategiesOfOtherBrokers => MobileStrings.Copy_TheStrategyYouAreTryingToCopyBelongsToAnIsolatedMemberBroker,
        StartCopyRuleKind.AccountLeverageShouldBeEqualToStrategyProviderLeverageWarning => MobileStrings.Copy_YourLeverageIsLessThanTheStrategyProvidersLeverage,
        StartCopyRuleKind.NettedOrSpreadBettingAccountsAreNotAllowed => MobileStrings.Copy_NettedOrSpreadBettingAccountsAreNotAllowed,
        StartCopyRuleKind.CopyLiveStrategyOnDemoAccountIsForbidden => MobileStrings.OnlyLiveAccountsCanCopyThisStrategy,
        StartCopyRuleKind.RestartFollowerWithCollateralOverIsForbidden =>
            MobileStrings.Copy_YouCannotRestartCopyingThisStrategyBecauseTheCollateralIsOver,
        _ => MobileStrings.Copy_YourPreviousCopyOfThisStrategyIsStillStopping
    };
}
