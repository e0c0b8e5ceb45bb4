using Mobile.Domain.Copy.Followers;

namespace Mobile.Infrastructure.Copy.Followers.Filter
{
    public interface IFollowersFilter
    {
        bool MatchesTheFilter(IFollower follower);
        event Action Changed;
    }
}
