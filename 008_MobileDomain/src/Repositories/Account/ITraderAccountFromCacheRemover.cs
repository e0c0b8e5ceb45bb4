/*
 * Removes a cached trader account identified by its long id.
 */
namespace Mobile.Domain.Repositories.Account
{
    public interface ITraderAccountFromCacheRemover
    {
        void RemoveAccountIfExist(long ctidTraderAccountId);
    }
}
