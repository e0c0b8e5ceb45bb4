/*
 * Readiness-reporting collection of trader accounts used for copying.
 */
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Repositories.Collections;

namespace Mobile.Domain.Copy.Followers.Account
{
    public interface ICopyAccountsRepository : IReadyStatusProviderExtended
    {
        IRepositoryItems<ICIdTraderAccount> Accounts { get; }
        
        /// <summary>
        /// Asks asynchronously, with cancellation, for the balances of these accounts to be
        /// updated.
        /// </summary>
        Task RequestBalanceUpdatingAsync(IPublicCancellationToken cancellationToken);
    }
}
