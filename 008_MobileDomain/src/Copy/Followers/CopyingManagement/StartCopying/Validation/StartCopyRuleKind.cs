/*
 * Identifies each start-copy check. The checks cover strategy state, parent account settings,
 * duplicate copying, the broker plant status, leverage, account type, live versus demo, collateral
 * and a pending stop.
 */
namespace Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.Validation
{
    public enum StartCopyRuleKind
    {
        CanCopyOnlyStartedStrategies,
        CanCopyIfCopyingIsEnabledForParentAccount,
        StrategyIsNotCopiedYet,
        GuestMemberBrokersCantCopyStrategies,
        UnknownMemberBrokersCantCopyStrategies,
        DemoMemberBrokerCanCopyOnlyFreeStrategies,
        IsolatedBrokerCanCopyOnlyOwnStrategies,
        CantCopyIsolatedStrategiesOfOtherBrokers,
        /// <summary>
        /// The only kind whose name marks it as a warning.
        /// </summary>
        AccountLeverageShouldBeEqualToStrategyProviderLeverageWarning,
        NettedOrSpreadBettingAccountsAreNotAllowed,
        CopyLiveStrategyOnDemoAccountIsForbidden,
        RestartFollowerWithCollateralOverIsForbidden,
        FollowingIsInPendingStoppedState
    }
}
