/*
 * Start-copy rule that rejects netted and spread-betting accounts. It follows the currently
 * selected account and moves its Updated subscription whenever the selection changes. As a result,
 * both a new selection and an update on the selected account raise Updated.
 */
using System;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Account;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector;
using Mobile.Domain.ValueSources;

namespace Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.Validation.Rules;

public class NettedOrSpreadBettingAccountsAreNotAllowedRule : IStartCopyRule, IDisposable
{
    private readonly ISelectedAccountProvider _selectedAccountProvider;
    private ICIdTraderAccount? _selectedAccount;

    public NettedOrSpreadBettingAccountsAreNotAllowedRule(ISelectedAccountProvider selectedAccountProvider)
    {
        _selectedAccountProvider = selectedAccountProvider;
        _selectedAccount = _selectedAccountProvider.SelectedAccount;

        _selectedAccountProvider.SelectedAccountChanged += UpdateSelectedAccount;
        // This first call attaches to the current account and raises Updated once, before any
        // listener has subscribed.
        UpdateSelectedAccount();
    }

    public event Action? Updated;

    public StartCopyRuleKind RuleKind => StartCopyRuleKind.NettedOrSpreadBettingAccountsAreNotAllowed;

    public RuleResult Result
    {
        get
        {
            if (_selectedAccount == null)
            {
                return RuleResult.Unknown;
            }

            // Netted or SpreadBetting gives Error, and any other account type gives Valid.
            return _selectedAccount.AccountType is AccountType.Netted or AccountType.SpreadBetting
                ? RuleResult.Error
                : RuleResult.Valid;
        }
    }

    private void UpdateSelectedAccount()
    {
        // Detaching from the previous account first ensures that a deselected account can no
        // longer trigger this rule.
        if (_selectedAccount != null)
        {
            _selectedAccount.Updated -= RaiseUpdated;
        }

        _selectedAccount = _selectedAccountProvider.SelectedAccount;

        if (_selectedAccount != null)
        {
            _selectedAccount.Updated += RaiseUpdated;
        }

        RaiseUpdated();
    }

    private void RaiseUpdated()
    {
        Updated.Raise();
    }

    public void Dispose()
    {
        _selectedAccountProvider.SelectedAccountChanged -= UpdateSelectedAccount;

        // Only the account that is selected at disposal time is still subscribed, so it is the
        // only one detached here.
        if (_selectedAccount != null)
        {
            _selectedAccount.Updated -= RaiseUpdated;
        }
    }
}
