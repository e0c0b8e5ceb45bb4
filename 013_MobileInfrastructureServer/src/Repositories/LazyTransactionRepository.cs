/*
 * Keeps an in-memory list of deposit and withdrawal transactions that is fetched from the server
 * only after a caller has asked for it once. It fills the list from a full account-history request
 * and from live balance-operation execution events, adding only entries not already present.
 * LoadTransactionsIfNeeded sets a sticky flag and loads at once if the ready monitor is ready;
 * otherwise OnReady starts the load when the monitor raises Ready. IsReady combines the monitor's
 * readiness with a loaded flag, and every change is announced through both an Action event and a
 * listener event. Each time the server communicator becomes ready, the list is cleared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Core.Protobuf.Server.Common;
using Core.Tools.Extensions;
using Core.Tools.Time;
using Mobile.Domain.Application.Events;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Promises;
using Mobile.Domain.Promises;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Time;
using Mobile.Domain.Trade;
using Mobile.Domain.Transactions;
using Mobile.Infrastructure.Server.Translators;

namespace Mobile.Infrastructure.Server.Repositories
{
    [Export(typeof (ILazyTransactionRepository))]
    public sealed class LazyTransactionRepository : ILazyTransactionRepository
    {
        private readonly Event<IIsReadyChangedListener> _isReadyChangedEvent = new();
        private readonly ITransactionTranslator _protoDepositWithdrawToTransactionTranslator;
        private readonly IReadyStatusMonitor _readyStatusMonitor;
        private readonly IServerCommunicator _serverCommunicator;

        private readonly ITimeService _timeService;
        private readonly IRepositoryItemsCollection<ITransaction> _transactionsCollection;

        private bool _areTransactionsLoaded;
        private bool _isLoading;
        private bool _isLoadingNeeded;

        public LazyTransactionRepository(IServerCommunicator serverCommunicator, ITransactionTranslator protoDepositWithdrawToTransactionTranslator,
            ITimeService timeService, ISystemReadyMonitor systemReadyMonitor,
            IRepositoryItemsCollectionFactory repositoryItemsCollectionFactory, IReadyStatusMonitorFactory readyStatusMonitorFactory)
        {
            _serverCommunicator = serverCommunicator;
            _protoDepositWithdrawToTransactionTranslator = protoDepositWithdrawToTransactionTranslator;
            _timeService = timeService;

            // The monitor is built here from the system monitor and time service, so this class
            // owns it and disposes it; its Ready event drives deferred loading.
            _readyStatusMonitor = readyStatusMonitorFactory.Create(systemReadyMonitor, timeService);

            _transactionsCollection = repositoryItemsCollectionFactory.Create<ITransaction>();

            _readyStatusMonitor.Ready += OnReady;
            _readyStatusMonitor.IsReadyChanged += OnMonitorIsReadyChanged;
            // Despite the handler's name, this fires on every readiness change of the
            // communicator; the handler acts only when the communicator is ready.
            _serverCommunicator.IsReadyChanged += ServerCommunicatorOnAuthenticated;
            _serverCommunicator.RegisterCallback<ProtoExecutionEvent>(OnProtoExecutionEvent);
        }

        public IRepositoryItems<ITransaction> Transactions => _transactionsCollection;

        public void LoadTransactionsIfNeeded()
        {
            // The flag is never reset, so only the first call starts a load; later loads come only
            // from OnReady.
            if (_isLoadingNeeded)
                return;

            _isLoadingNeeded = true;

            InternalLoadTransactions();
        }

        public event Action IsReadyChanged;
        public IEvent<IIsReadyChangedListener> IsReadyChangedEvent => _isReadyChangedEvent;
        public event Action IsLoadingChanged;

        /// <summary>
        /// Reads false while a request is in flight, because the loaded flag is reset when loading
        /// starts.
        /// </summary>
        public bool IsReady => _readyStatusMonitor.IsReady && _areTransactionsLoaded;

        public bool IsLoading
        {
            get => _isLoading;
            private set
            {
                // Raising only on a real change keeps repeated start or finish calls from
                // notifying listeners twice.
                if (_isLoading == value)
                    return;

                _isLoading = value;
                IsLoadingChanged.Raise();
            }
        }

        private void OnMonitorIsReadyChanged()
        {
            RaiseIsReadyChanged();
        }

        private void RaiseIsReadyChanged()
        {
            IsReadyChanged.Raise();
            // Both notification styles fire, first the Action event, then each listener with this
            // repository.
            _isReadyChangedEvent.ForEachListener(l => l.OnIsReadyChanged(this));
        }

        private void InternalLoadTransactions()
        {
            // Returns without a request when not ready; the sticky flag stays set, so OnReady
            // retries later.
            if (!_readyStatusMonitor.IsReady)
                return;

            OnTransactionsLoadingStarted();

            // Asks for the whole history from epoch 0 up to the time service's Future value, in
            // milliseconds since 1970; NotNull asserts that Future is present.
            var accountHistoryRequest = new ProtoXGetAccountHistoryReq
            {
                FromTime = 0,
                ToTime = _timeService.Future.NotNull().GetTotalMillisecondsFrom1970()
            };

            // Loading state is closed in the completion callback rather than the success callback,
            // so it is kept apart from adding the results.
            _serverCommunicator
                .SendRequestAsPromise(accountHistoryRequest)
                .OnSuccess(OnTransactionsSuccessfullyLoaded)
                .OnCompleted(response => { OnTransactionsLoadingFinished(); });
        }

        private void OnTransactionsLoadingStarted()
        {
            IsLoading = true;
            // Reset so that IsReady stays false until the request finishes.
            _areTransactionsLoaded = false;
            RaiseIsReadyChanged();
        }

        private void OnTransactionsLoadingFinished()
        {
            IsLoading = false;
            _areTransactionsLoaded = true;
            RaiseIsReadyChanged();
        }

        private void OnTransactionsSuccessfullyLoaded(PromiseResultWithResponse response)
        {
            // Select is lazy: items are translated only when SelectNewTransactions is enumerated
            // by ToList below.
            var transactions = ((ProtoXGetAccountHistoryRes)response.Response.NotNull()).DepositWithdraw.Select(protoObject =>
                _protoDepositWithdrawToTransactionTranslator.ToDomain(protoObject));

            // ToList completes the Except pass over the collection before AddRange changes that
            // collection.
            var newTransactions = SelectNewTransactions(transactions).ToList();

            _transactionsCollection.AddRange(newTransactions);
        }

        private void OnReady()
        {
            if (_isLoadingNeeded)
                InternalLoadTransactions();
        }

        private void ServerCommunicatorOnAuthenticated()
        {
            // Only a change to ready clears the list; a change to not ready leaves it unchanged,
            // and the loaded flag is not touched.
            if (!_serverCommunicator.IsReady)
                return;

            _transactionsCollection.Clear();
        }

        private void OnProtoExecutionEvent(ProtoExecutionEvent protoExecutionEvent, string _)
        {
            // Only balance-operation executions carry a deposit or withdrawal here; every other
            // execution type is ignored.
            if (protoExecutionEvent.ExecutionType != ProtoExecutionType.BalanceOperationExec)
                return;

            var newTransaction = _protoDepositWithdrawToTransactionTranslator.ToDomain(protoExecutionEvent.DepositWithdraw);

            // Matching by Id stops an event for a transaction already loaded from history from
            // being added twice.
            if (_transactionsCollection.Any(transaction => transaction.Id == newTransaction.Id))
                return;

            _transactionsCollection.Add(newTransaction);
        }

        private IEnumerable<ITransaction> SelectNewTransactions(IEnumerable<ITransaction> transactions)
        {
            // LINQ Except also yields distinct elements, so duplicates within the incoming batch
            // are dropped too, using the same comparer.
            return transactions.Except(_transactionsCollection, new TransactionComparer());
        }

        public void Dispose()
        {
            _readyStatusMonitor.Ready -= OnReady;
            _readyStatusMonitor.IsReadyChanged -= OnMonitorIsReadyChanged;
            _serverCommunicator.IsReadyChanged -= ServerCommunicatorOnAuthenticated;
            _serverCommunicator.UnregisterCallback<ProtoExecutionEvent>(OnProtoExecutionEvent);
            _readyStatusMonitor.Dispose();
        }
    }
}
