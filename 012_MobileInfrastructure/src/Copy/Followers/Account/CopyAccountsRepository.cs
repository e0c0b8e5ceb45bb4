/*
 * Exposes the linked accounts from IAccountsFromAllBrokersRepository that are not of a free
 * lifetime type. It keeps their balances current from trading execution events received through
 * ICIdCommunicator. Readiness is wrapped from the underlying repository. Balance refresh requests
 * are passed straight to it. Dispose ends the event subscription, then the filtered collection,
 * then the base.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Core.Container;
using Core.Protobuf.Common.Extensions;
using Core.Protobuf.JavaMirror.Messages;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Account;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Connection;
using Mobile.Domain.Copy.Followers.Account;
using Mobile.Domain.Repositories.Account;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Repositories.Collections.Filtering;

namespace Mobile.Infrastructure.Copy.Followers.Account {
    [Export(typeof(ICopyAccountsRepository))]
    public class CopyAccountsRepository : ReadyStatusWrapper, ICopyAccountsRepository {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger();

        private readonly IAccountsFromAllBrokersRepository _accountsFromAllBrokersRepository;
        private readonly IDisposable _tradingExecutionEventSubscription;
        private readonly IFilteredRepositoryItemsCollection<ICIdTraderAccount> _filteredAccounts;

        public CopyAccountsRepository(
            IAccountsFromAllBrokersRepository accountsFromAllBrokersRepository,
            IFilteredRepositoryItemsCollectionFactory filteredRepositoryItemsCollectionFactory,
            ICIdCommunicator cIdCommunicator) : base(accountsFromAllBrokersRepository) {
            _accountsFromAllBrokersRepository = accountsFromAllBrokersRepository;
            // The relay filter keeps only accounts whose AccountLifetimeType.IsFree() is false.
            _filteredAccounts = filteredRepositoryItemsCollectionFactory.Create(_accountsFromAllBrokersRepository.AllLinkedAccounts, new RepositoryItemsRelayFilter<ICIdTraderAccount>(IsAccountNotFree));

            // The returned handle is stored so Dispose can stop callbacks.
            _tradingExecutionEventSubscription = cIdCommunicator.RegisterCallback<ProtoJMTradingExecutionEvent>(OnTradingExecutionEventReceived);
        }

        public IRepositoryItems<ICIdTraderAccount> Accounts => _filteredAccounts;

        public Task RequestBalanceUpdatingAsync(IPublicCancellationToken cancellationToken) {
            return _accountsFromAllBrokersRepository.RequestBalanceUpdatingAsync(cancellationToken);
        }

        private void OnTradingExecutionEventReceived(ProtoJMTradingExecutionEvent @event, string cmdId) {

            _logger.Info($"TraderLogin: {@event.TraderLogin}. EventType: {@event.EventType}");

            // The lookup runs over the filtered set, so events for free accounts are treated like
            // unknown logins. They are logged and ignored.
            var account = Accounts.FirstOrDefault(account => account.TraderLogin == @event.TraderLogin);

            if (account == null) {

                // The warning lists the current logins to help match the event against the
                // accounts held.
                _logger.Warn($"ProtoJMTradingExecutionEvent received for non-existing account ({@event.TraderLogin}). Current accounts: {Accounts.Select(a => a.TraderLogin).JoinToString(", ")}");
                return;
            }

            switch (@event.EventType) {
                case ProtoCHTradingExecutionEventType.DealClosed: {
                    var positionCloseDetails = @event.Deal.PositionCloseDetails;
                    
                    // The balance is applied only when close details exist and
                    // ShouldSerializeBalanceVersion reports a version. A deal close without one
                    // leaves the balance unchanged.
                    if (positionCloseDetails != null
                        && positionCloseDetails.ShouldSerializeBalanceVersion()) {
                        account.UpdateBalanceIfNeeded(positionCloseDetails.ToMoneyWithPrecision(positionCloseDetails.Balance), positionCloseDetails.BalanceVersion);
                    }
                    break;
                }
                case ProtoCHTradingExecutionEventType.BalanceOperation: {
                    var depositWithdrawDetails = @event.DepositWithdraw;
                    
                    // Unlike deal closes, balance operations apply the balance with no check for
                    // details or a version.
                    var balanceOperationBalance = depositWithdrawDetails.ToMoneyWithPrecision(depositWithdrawDetails.Balance);
                    
                    // The balance version is passed with the amount to UpdateBalanceIfNeeded.
                    // Event types other than the two handled here leave the account unchanged.
                    account.UpdateBalanceIfNeeded(balanceOperationBalance, depositWithdrawDetails.BalanceVersion);
                    break;
                }
            }
        }

        private bool IsAccountNotFree(ICIdTraderAccount account) {
            return !account.AccountLifetimeType.IsFree();
        }

        public override void Dispose() {
            // The subscription is disposed before the filtered collection it reads, so no new
            // event lookup starts on a disposed collection.
            _tradingExecutionEventSubscription.Dispose();
            _filteredAccounts.Dispose();

            base.Dispose();
        }
    }
}
