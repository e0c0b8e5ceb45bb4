/*
 * Tells whether a given trader account is enabled.
 */
using Mobile.Domain.CId.Account;

namespace Mobile.Domain.Account
{
    public interface IEnabledAccountService
    {
        bool IsEnabled(ICIdTraderAccount account);
    }
}
