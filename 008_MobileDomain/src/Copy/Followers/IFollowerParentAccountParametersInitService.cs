/*
 * Tries to initialise a follower's parent account parameters.
 */
namespace Mobile.Domain.Copy.Followers
{
    public interface IFollowerParentAccountParametersInitService
    {
        void TryInitParentAccountParameters(IFollower follower);
    }
}
