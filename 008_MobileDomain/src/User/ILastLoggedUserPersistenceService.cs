/*
 * Stores, reads and deletes a broker name and trader login, all keyed by cidUserId; the read
 * returns a nullable tuple.
 */
namespace Mobile.Domain.User
{
    public interface ILastLoggedUserPersistenceService
    {
        void SetLastLoggedTraderInfo(long cidUserId, string brokerName, long traderLogin);
        (string brokerName, long TraderLogin)? TryGetLastLoggedTraderInfo(long cidUserId);
        void DeleteUserLastLoggedTraderInfo(long cidUserId);
    }
}
