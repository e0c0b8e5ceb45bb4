/*
 * Creates an all-time ROI value source for one follower.
 */
namespace Mobile.Domain.Copy.Followers.Roi
{
    public interface IFollowerAllTimeRoiValueSourceFactory
    {
        IFollowerAllTimeRoiValueSource Create(IFollower follower);
    }
}
