/*
 * Maps an account selector filter kind to a repository filter over trader accounts: every account
 * passes for AllAccounts, and only accounts whose IsLive is true pass for Live.
 */
using System;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.ViewModels.Accounts.Selector;
using Mobile.ViewModels.Apps.TradeApp.History;

namespace Mobile.ViewModels.Extensions
{
    public static class AccountSelectorFilterTypeExtensions
    {
        public static IRepositoryItemsFilter<ICIdTraderAccount> ToRepositoryItemsFilter(this AccountSelectorFilterType selectorFilterType)
        {
            // Any value without an arm here throws ArgumentOutOfRangeException rather than falling
            // back to a default filter.
            return selectorFilterType switch
            {
                AccountSelectorFilterType.AllAccounts => new AllItemsMatchFilter<ICIdTraderAccount>(),
                AccountSelectorFilterType.Live => new RepositoryItemsRelayFilter<ICIdTraderAccount>(credentials => credentials.IsLive),
                _ => throw new ArgumentOutOfRangeException($"Cannot create filter for account selector with {selectorFilterType}")
            };
        }
    }
}
