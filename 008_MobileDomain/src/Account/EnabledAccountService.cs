/*
 * An account is enabled only when login is allowed, its status is Active and its group is enabled;
 * any failing check disables it.
 */
using Core.Container;
using Mobile.Domain.CId.Account;

namespace Mobile.Domain.Account
{
    [Export(typeof(IEnabledAccountService))]
    public class EnabledAccountService : IEnabledAccountService
    {
        public bool IsEnabled(ICIdTraderAccount account)
        {
            return account.AccountAccessRights != AccountAccessRights.NoLogin && 
                account.AccountStatus == AccountStatus.Active && account.IsGroupEnabled;
        }
    }
}
