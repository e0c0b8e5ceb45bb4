/*
 * Rule that blocks copying with Error unless the strategy provider's status is Started, and raises
 * Updated again on every strategy provider update.
 */
using System;
using Core.Tools.Extensions;
using Mobile.Domain.Copy.StrategyProviders;

namespace Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.Validation.Rules
{
    public class CanCopyOnlyStartedStrategiesRule : IStartCopyRule
    {
        private readonly IStrategyProvider _strategyProvider;

        public CanCopyOnlyStartedStrategiesRule(IStrategyProvider strategyProvider)
        {
            _strategyProvider = strategyProvider;

            _strategyProvider.Updated += RaiseUpdated;
        }

        public StartCopyRuleKind RuleKind => StartCopyRuleKind.CanCopyOnlyStartedStrategies;

        /// <summary>
        /// There is no Unknown case: every status other than Started gives Error.
        /// </summary>
        public RuleResult Result => _strategyProvider.Status != StrategyProviderStatus.Started ? RuleResult.Error : RuleResult.Valid;

        public event Action Updated;

        private void RaiseUpdated()
        {
            Updated.Raise();
        }

        public void Dispose()
        {
            _strategyProvider.Updated -= RaiseUpdated;
        }
    }
}
