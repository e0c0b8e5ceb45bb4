
/*
 * Exposes one mutable HashSet of long account ids to its callers.
 */
namespace Mobile.Infrastructure.Account
{
    public interface IRevokedByUserAccountIdsProvider
    {
        HashSet<long> Ids { get; }
    }
}
