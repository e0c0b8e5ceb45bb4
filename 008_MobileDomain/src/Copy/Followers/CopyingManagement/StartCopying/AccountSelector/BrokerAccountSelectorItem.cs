/*
 * Account-selector entry that wraps a broker trader account. It carries only the account and is
 * told apart from other entries by its type.
 */
using Mobile.Domain.CId.Account;

namespace Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector;

public sealed class BrokerAccountSelectorItem : IAccountSelectorItem
{
    public BrokerAccountSelectorItem(ICIdTraderAccount account)
    {
        Account = account;
    }

    public ICIdTraderAccount Account { get; }
}
