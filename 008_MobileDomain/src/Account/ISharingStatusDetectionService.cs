/*
 * Determines the AccountSharingStatus of a given trader account.
 */
using Mobile.Domain.CId.Account;

namespace Mobile.Domain.Account
{
    public interface ISharingStatusDetectionService
    {
        AccountSharingStatus GetStatus(ICIdTraderAccount account);
    }
}
