/*
 * Rule that passes only when the selected account's copying-enabled value is true. It blocks with
 * Error when the value is false and with Unknown while it is null. It builds that value source
 * from the given factory, owns it, forwards its Invalidated notifications as Updated and disposes
 * it.
 */
using System;
using Core.Tools.Extensions;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector;

namespace Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.Validation.Rules
{
    public class CanCopyIfCopyingIsEnabledForParentAccountRule : IStartCopyRule
    {
        private readonly ISelectedAccountCopyingEnabledValueSource _selectedAccountCopyingEnabledValueSource;

        public CanCopyIfCopyingIsEnabledForParentAccountRule(ISelectedAccountProvider selectedAccountProvider, Func<ISelectedAccountProvider, ISelectedAccountCopyingEnabledValueSource> selectedAccountCopyingEnabledValueSourceFactory)
        {
            _selectedAccountCopyingEnabledValueSource = selectedAccountCopyingEnabledValueSourceFactory(selectedAccountProvider);
            _selectedAccountCopyingEnabledValueSource.Invalidated += RaiseUpdated;
        }

        public StartCopyRuleKind RuleKind => StartCopyRuleKind.CanCopyIfCopyingIsEnabledForParentAccount;

        public RuleResult Result
        {
            get
            {
                // Three-way mapping: true gives Valid, false gives Error and null gives Unknown.
                if (_selectedAccountCopyingEnabledValueSource.Value is not true)
                {
                    return _selectedAccountCopyingEnabledValueSource.Value is not null ? RuleResult.Error : RuleResult.Unknown;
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
            _selectedAccountCopyingEnabledValueSource.Invalidated -= RaiseUpdated;
            // This rule built its value source itself, unlike the rules that receive the shared
            // plant-status source, so it disposes the source after unsubscribing.
            _selectedAccountCopyingEnabledValueSource.Dispose();
        }
    }
}
