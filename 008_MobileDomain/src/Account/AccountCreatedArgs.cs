/*
 * Carries a newly created trader account together with the reason it was created, both fixed in
 * the constructor and exposed only through get-only properties.
 */
using Mobile.Domain.CId.Account;

namespace Mobile.Domain.Account
{
    public class AccountCreatedArgs
    {
        public AccountCreatedArgs(ICIdTraderAccount traderAccount, AccountCreationReason reason)
        {
            TraderAccount = traderAccount;
            Reason = reason;
        }

        public ICIdTraderAccount TraderAccount { get; }
        public AccountCreationReason Reason { get; }
    }
}
