/*
 * Disposable, readiness-reporting provider of a follower's trader account, readable through the
 * property or awaited through GetAsync with cancellation.
 */
using System;
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Application.Ready;

namespace Mobile.Domain.Copy.Followers
{
    public interface IFollowerAccountProvider : IReadyStatusProvider, IDisposable
    {
        ICIdTraderAccount Account { get; }
        
        Task<ICIdTraderAccount> GetAsync(IPublicCancellationToken cancellationToken);
    }
}
