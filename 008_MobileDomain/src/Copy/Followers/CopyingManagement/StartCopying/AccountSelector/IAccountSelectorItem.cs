/*
 * Entry in the copy account selector that exposes its trader account.
 */
using Mobile.Domain.CId.Account;

namespace Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector
{
    public interface IAccountSelectorItem
    {
        ICIdTraderAccount Account { get; }
    }
}
