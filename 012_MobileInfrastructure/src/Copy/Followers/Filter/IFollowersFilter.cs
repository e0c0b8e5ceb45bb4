/*
 * Filters followers in repository collections; MatchesTheFilter tests one follower, and Changed
 * signals that earlier matches may differ and must be checked again.
 */
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Repositories.Collections.Filtering;

namespace Mobile.Infrastructure.Copy.Followers.Filter
{
    public interface IFollowersFilter : IRepositoryItemsFilter<IFollower>
    {
        bool MatchesTheFilter(IFollower follower);
        event Action Changed;
    }
}
