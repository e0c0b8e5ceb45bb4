/*
 * Answers whether a follower's copying may be restarted.
 */
namespace Mobile.Domain.Copy.Followers.CopyingManagement.RestartCopying
{
    public interface IRestartCopyingAllowedByCollateralFlagCalculator
    {
        bool CanRestartCopy(IFollower follower);
    }
}
