/*
 * Rule that blocks a non-live account from copying a strategy marked LiveOnly, and is re-evaluated
 * whenever the strategy provider or the selected account changes.
 */
using System;
using Core.Tools.Extensions;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector;
using Mobile.Domain.Copy.StrategyProviders;

namespace Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.Validation.Rules
{
    public class CopyLiveStrategyOnDemoAccountIsForbiddenRule : IStartCopyRule
    {
        private readonly ISelectedAccountProvider _selectedAccountProvider;
        private readonly IStrategyProvider _strategyProvider;

        public CopyLiveStrategyOnDemoAccountIsForbiddenRule(IStrategyProvider strategyProvider, ISelectedAccountProvider selectedAccountProvider)
        {
            _strategyProvider = strategyProvider;
            _selectedAccountProvider = selectedAccountProvider;

            _strategyProvider.Updated += RaiseUpdated;
            _selectedAccountProvider.SelectedAccountChanged += RaiseUpdated;
        }

        public StartCopyRuleKind RuleKind => StartCopyRuleKind.CopyLiveStrategyOnDemoAccountIsForbidden;

        public RuleResult Result
        {
            get
            {
                // Missing strategy details count as passing here, so this rule does not block
                // before details are present; a missing account still gives Unknown.
                if (_strategyProvider.Details is null)
                {
                    return RuleResult.Valid;
                }
                if (_selectedAccountProvider.SelectedAccount is null)
                {
                    return RuleResult.Unknown;
                }

                // A live account always passes; a non-live account passes unless the strategy is
                // LiveOnly, in which case the code falls through to Error.
                if (_selectedAccountProvider.SelectedAccount.IsLive || !_strategyProvider.Details.LiveOnly)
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
            _strategyProvider.Updated -= RaiseUpdated;
            _selectedAccountProvider.SelectedAccountChanged -= RaiseUpdated;
        }
    }
}
