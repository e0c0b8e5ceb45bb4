/*
 * Readiness-reporting collection of visible followers, with per-account checks for whether any
 * exist and how many there are.
 */
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Repositories.Collections;

namespace Mobile.Domain.Copy.Followers
{
    public interface IVisibleFollowerRepository : IReadyStatusProvider
    {
        IRepositoryItems<IFollower> Followers { get; }
        
        bool HasVisibleFollower(ICIdTraderAccount account);
        int GetVisibleFollowersCount(ICIdTraderAccount arg);
    }
}
