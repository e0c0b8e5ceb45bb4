/*
 * Declares a ready-status-aware source of linked trader accounts across brokers. It has an update
 * event and two asynchronous refresh requests, and both requests take a public cancellation token.
 */
using System;
using System.Threading.Tasks;
using Core.Protobuf.CId.Messages;
using Core.Tools.Cancellation;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Repositories.Collections;

namespace Mobile.Domain.Repositories.Account
{
    public interface IAccountsFromAllBrokersRepository : IReadyStatusProvider
    {
        IRepositoryItems<ICIdTraderAccount> AllLinkedAccounts { get; }

        /// <summary>
        /// Handlers receive the raw protobuf update event rather than a domain account object.
        /// </summary>
        event Action<ProtoCHTraderAccountUpdateEvent> TraderAccountUpdateEventProcessed;

        Task RequestBalanceUpdatingAsync(IPublicCancellationToken cancellationToken);

        Task RequestsAccountsUpdatingAsync(IPublicCancellationToken cancellationToken);
    }
}
