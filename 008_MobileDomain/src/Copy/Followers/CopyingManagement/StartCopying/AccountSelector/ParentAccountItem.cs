/*
 * Account-selector entry for a parent account. Like the broker item, it only wraps the account and
 * differs only in type.
 */
using Mobile.Domain.CId.Account;

namespace Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector;

public sealed class ParentAccountItem : IAccountSelectorItem
{
    public ParentAccountItem(ICIdTraderAccount account)
    {
        Account = account;
    }

    public ICIdTraderAccount Account { get; }
}
