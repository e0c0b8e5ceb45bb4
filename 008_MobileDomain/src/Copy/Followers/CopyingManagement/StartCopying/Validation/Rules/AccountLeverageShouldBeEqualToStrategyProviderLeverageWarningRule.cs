/*
 * Start-copy rule that compares the selected account's leverage with the strategy's leverage. It
 * returns a Warning, which does not block copying, when the account's leverage is lower. It raises
 * Updated whenever the strategy provider or the selected account changes, so the validator
 * re-evaluates.
 */
using System;
using Core.Tools.Extensions;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector;
using Mobile.Domain.Copy.StrategyProviders;

namespace Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.Validation.Rules
{
    public class AccountLeverageShouldBeEqualToStrategyProviderLeverageWarningRule : IStartCopyRule
    {
        private readonly ISelectedAccountProvider _selectedAccountProvider;
        private readonly IStrategyProvider _strategyProvider;

        public AccountLeverageShouldBeEqualToStrategyProviderLeverageWarningRule(IStrategyProvider strategyProvider, ISelectedAccountProvider selectedAccountProvider)
        {
            _strategyProvider = strategyProvider;
            _selectedAccountProvider = selectedAccountProvider;

            _strategyProvider.Updated += RaiseUpdated;
            _selectedAccountProvider.SelectedAccountChanged += RaiseUpdated;
        }

        public StartCopyRuleKind RuleKind => StartCopyRuleKind.AccountLeverageShouldBeEqualToStrategyProviderLeverageWarning;

        public RuleResult Result
        {
            get
            {
                // Missing strategy details give Error and a missing account gives Unknown, and the
                // validator refuses copying in both cases.
                if (_strategyProvider.Details is null)
                {
                    return RuleResult.Error;
                }
                if (_selectedAccountProvider.SelectedAccount is null)
                {
                    return RuleResult.Unknown;
                }

                // Only a strictly lower value warns: an account at 100 against a strategy at 200
                // warns, while 500 against 200, or equal values, pass as Valid.
                if (_selectedAccountProvider.SelectedAccount.Leverage < _strategyProvider.Details.Leverage)
                {
                    return RuleResult.Warning;
                }

                return RuleResult.Valid;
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
