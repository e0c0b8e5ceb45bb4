/*
 * Creates an equity value source for one follower.
 */
namespace Mobile.Domain.Copy.Followers.Equity
{
    public interface IFollowerEquityValueSourceFactory
    {
        IFollowerEquityValueSource Create(IFollower follower);
    }
}
