/*
 * Rule that blocks a new copy while the existing follower of this strategy on the selected account
 * is in the Stopping state. It subscribes to the repository's follower collection changes, its
 * readiness changes and the account switch. On each read of Result it asks the detection service
 * for the matching follower. Dispose removes the three subscriptions.
 */
using System;
using Core.Tools.Extensions;
using Mobile.Domain.Copy.Followers.Account;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector;
using Mobile.Domain.Copy.StrategyProviders;

namespace Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.Validation.Rules
{
    public class FollowingPendingStoppedRule : IStartCopyRule
    {
        private readonly IFollowerRepository _followerRepository;
        private readonly ISelectedAccountProvider _selectedAccountProvider;
        private readonly IStrategyFollowerDetectionService _strategyFollowerDetectionService;
        private readonly IStrategyProvider _strategyProvider;

        public FollowingPendingStoppedRule(IStrategyProvider strategyProvider, ISelectedAccountProvider selectedAccountProvider, IFollowerRepository followerRepository, IStrategyFollowerDetectionService strategyFollowerDetectionService)
        {
            _strategyProvider = strategyProvider;
            _selectedAccountProvider = selectedAccountProvider;
            _followerRepository = followerRepository;
            _strategyFollowerDetectionService = strategyFollowerDetectionService;

            // These are plain event subscriptions, not the listener-object registration that the
            // already-copied value source uses on the same repository.
            _followerRepository.Followers.Changed += RaiseUpdated;
            _followerRepository.IsReadyChanged += RaiseUpdated;
            _selectedAccountProvider.SelectedAccountChanged += RaiseUpdated;
        }

        public StartCopyRuleKind RuleKind => StartCopyRuleKind.FollowingIsInPendingStoppedState;

        public RuleResult Result
        {
            get
            {
                // If the repository is not ready or no account is selected the rule returns
                // Unknown, and copying stays blocked until both are available.
                if (!_followerRepository.IsReady)
                {
                    return RuleResult.Unknown;
                }

                var currentAccount = _selectedAccountProvider.SelectedAccount;
                if (currentAccount is null)
                {
                    return RuleResult.Unknown;
                }

                var follower = _strategyFollowerDetectionService.FindFollowerForStrategyProvider(_strategyProvider, currentAccount);
                // No follower means the strategy is not followed from this account, so nothing is
                // pending and the rule passes.
                if (follower is null)
                {
                    return RuleResult.Valid;
                }

                // Only Stopping blocks; a follower in any other status passes this rule.
                if (follower.FollowerStatus != FollowerStatus.Stopping)
                {
                    return RuleResult.Valid;
                }

                return RuleResult.Error;
            }
        }

        public event Action Updated;

        private void RaiseUpdated()
        {
            Updated.Raise();
        }

        public void Dispose()
        {
            _followerRepository.Followers.Changed -= RaiseUpdated;
            _followerRepository.IsReadyChanged -= RaiseUpdated;
            _selectedAccountProvider.SelectedAccountChanged -= RaiseUpdated;
        }
    }
}
