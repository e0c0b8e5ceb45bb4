/*
 * Reads and writes one nullable account id, and the setter accepts null.
 */
namespace Mobile.Domain.User
{
    public interface ILastLoggedInCidAccountPersistenceService
    {
        long? GetLastCtidAccountId();
        void SetLastCtidAccountId(long? ctidTraderAccountId);
    }
}
