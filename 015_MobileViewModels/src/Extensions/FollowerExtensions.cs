using Mobile.Domain.Copy.Followers;

namespace Mobile.ViewModels.Extensions
{
    public static class FollowerExtensions
    {
        /// <summary>
        /// The name of the strategy the follower copies, or an empty string while the strategy is
        /// not known.
        /// </summary>
        public static string GetStrategyProviderName(this IFollower follower)
        {
            return follower.StrategyProvider?.Name ?? string.Empty;
        }
    }
}
