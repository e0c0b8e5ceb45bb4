/*
 * Gets a follower's nullable equity asynchronously. It also keeps per-follower callbacks that
 * receive decimal equity updates, added and removed through the register and unregister methods.
 */
using System;
using System.Threading.Tasks;
using Core.Tools.Cancellation;

namespace Mobile.Domain.Copy.Followers.Equity
{
    public interface IFollowerEquityProvider
    {
        Task<decimal?> GetFollowerEquityAsync(IFollower follower, IPublicCancellationToken cancellationToken);

        void RegisterEquityUpdateCallback(IFollower follower, Action<decimal> equityUpdateCallback);
        void UnregisterEquityUpdateCallback(IFollower follower, Action<decimal> equityUpdateCallback);
    }
}
