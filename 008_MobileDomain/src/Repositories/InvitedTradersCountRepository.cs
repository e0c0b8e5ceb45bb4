/*
 * Tracks how many invited traders the server reports for the current user, compares that with a
 * locally stored count, and exposes the unseen difference as a badge string. Broker configuration
 * changes, logins and new-invited-trader callbacks from the communicator mark the count stale and
 * start a download. The communicator's Ready event restarts the download only while the last
 * attempt has not finished. The download stores the server total in the per-user memento and
 * raises the change event. Thread asserts keep the counters and the stale flag on the main thread,
 * and the Safe-prefixed handlers route outside callbacks through the main-thread dispatcher.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Core.Protobuf.Social;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Async;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Tasks;
using Mobile.Domain.Invite;
using Mobile.Domain.Parameters;
using Mobile.Domain.Persistence;
using Mobile.Domain.Persistence.Initialization;
using Mobile.Domain.Extensions;


namespace Mobile.Domain.Repositories
{
    [Export(typeof(IInvitedTradersCountRepository))]
    public class InvitedTradersCountRepository : PerCtidPersistenceServiceBase<InvitedTradersCountMemento>, IInvitedTradersCountRepository
    {
        private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;
        private readonly ICIdCommunicator _cIdCommunicator;
        private readonly ICIdMainConnectionManager _cIdMainConnectionManager;
        private readonly ISingularAsyncOperation _downloadInvitedTradersCountOperation;
        private readonly IDisposable _protoSLNewInvitedTraderEventSubscription;
        private readonly ThreadKind _threadKind = ThreadKind.Main;
        private readonly IMainThreadDispatcher _mainThreadDispatcher;
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger("InvitedTradersCountRepository");
        /// <summary>
        /// Starts true so the constructor's first check starts a download. Download clears it only
        /// after a request finishes, whether it succeeds or fails. It stays true when Download
        /// returns early.
        /// </summary>
        private bool _needsToTryToDownload = true;

        public string InvitedTradersCountDisplayString
        {
            get
            {
                ThreadAssert.AlwaysThreadIs(_threadKind);
                // The unseen count is the server total minus the count at the last reset. For
                // example, server 120 and local 10 give 110, shown as "99+". Server 5 and local 2
                // give "3". A zero or negative difference gives null.
                int difference = MementoForCurrentUser.ServerInvitedTradersCount - MementoForCurrentUser.LocalInvitedTradersCount;
                return difference switch
                {
                    > 99 => "99+",
                    > 0 => difference.ToString(),
                    _ => null
                };
            }
        }

        /// <summary>
        /// Marks every reported trader as seen by copying the server total into the local count, so
        /// the display string is null until a later download raises the total.
        /// </summary>
        public void ResetLocalCounter()
        {
            ThreadAssert.AlwaysThreadIs(_threadKind);
            MementoForCurrentUser.LocalInvitedTradersCount = MementoForCurrentUser.ServerInvitedTradersCount;
            InvitedTradersCountDisplayStringChanged.Raise();
        }

#pragma warning disable CA1003
        public event Action InvitedTradersCountDisplayStringChanged;
#pragma warning restore CA1003

        public InvitedTradersCountRepository(
            IBrokerConfigurationRepository brokerConfigurationRepository,
            InvitedTradersCountPerCtIdMemento invitedTradersCountPerCtIdMemento,
            ICIdCommunicator cIdCommunicator,
            ISingularAsyncOperationFactory singularAsyncOperationFactory,
            IMementoFactory mementoFactory,
            ICIdMainConnectionManager cIdMainConnectionManager,
            IMainThreadDispatcher mainThreadDispatcher)
            : base(invitedTradersCountPerCtIdMemento, cIdMainConnectionManager, mementoFactory)
        {
            ThreadAssert.AlwaysThreadIs(_threadKind);

            _brokerConfigurationRepository = brokerConfigurationRepository;
            _cIdCommunicator = cIdCommunicator;
            _cIdMainConnectionManager = cIdMainConnectionManager;
            _mainThreadDispatcher = mainThreadDispatcher;

            // Broker changes and logins always force a new download. Ready only retries while the
            // stale flag is still set.
            _brokerConfigurationRepository.CurrentBrokerConfigurationChanged += SafeStartDownloadingData;
            _cIdMainConnectionManager.LoggedIn += SafeStartDownloadingData;
            _cIdCommunicator.Ready += SafeStartDownloadingDataIfNeeded;
            _protoSLNewInvitedTraderEventSubscription = _cIdCommunicator.RegisterCallback<ProtoSLNewInvitedTraderEvent>(SafeEventHandler);
            // Must exist before the StartDownloadingDataIfNeeded call below, which starts it.
            // Download is the body it runs with a cancellation token.
            _downloadInvitedTradersCountOperation = singularAsyncOperationFactory.Create(nameof(_downloadInvitedTradersCountOperation), Download);

            StartDownloadingDataIfNeeded();
        }

        /// <summary>
        /// Both the event content and the string argument are ignored. Any new invited trader just
        /// triggers a refetch of the total.
        /// </summary>
        private void SafeEventHandler(ProtoSLNewInvitedTraderEvent newInvitedTraderEvent, string _)
        {
            _mainThreadDispatcher.TryExecuteSyncOrSchedule(StartDownloadingData);
        }
        
        /// <summary>
        /// These overloads match the parameterless and CIdLoggedInEventArgs event signatures. Both
        /// go through the dispatcher because StartDownloadingData asserts the main thread.
        /// </summary>
        private void SafeStartDownloadingData()
        {
            _mainThreadDispatcher.TryExecuteSyncOrSchedule(StartDownloadingData);
        }
        
        private void SafeStartDownloadingData(CIdLoggedInEventArgs args)
        {
            _mainThreadDispatcher.TryExecuteSyncOrSchedule(StartDownloadingData);
        }
        
        private void SafeStartDownloadingDataIfNeeded()
        {
            _mainThreadDispatcher.TryExecuteSyncOrSchedule(StartDownloadingDataIfNeeded);
        }

        /// <summary>
        /// Sets the flag before the check, so these triggers always start the operation, unlike the
        /// Ready path.
        /// </summary>
        private void StartDownloadingData()
        {
            ThreadAssert.AlwaysThreadIs(_threadKind);
            _needsToTryToDownload = true;
            StartDownloadingDataIfNeeded();
        }

        private void StartDownloadingDataIfNeeded()
        {
            ThreadAssert.AlwaysThreadIs(_threadKind);
            if (_needsToTryToDownload)
            {
                _downloadInvitedTradersCountOperation.Start();
            }
        }

        private async Task Download(IPublicCancellationToken publicCancellationToken)
        {
            // The request is built before the readiness check, so CurrentBrokerConfiguration is
            // read even when nothing is sent.
            var request = new ProtoSLGetMyInvitedTradersReq
            {
                PlantId = _brokerConfigurationRepository.CurrentBrokerConfiguration.PlantId
            };
            if (_cIdCommunicator.IsNotReady() ||            // There is no point to try to download in this case
                !_brokerConfigurationRepository.CurrentBrokerConfiguration.IsInviteAppEnabled) // We will try again when broker configuration changes or after id gets connected
            {
                // Leaving the flag set here is what lets a later Ready event retry.
                return;
            }

            _logger.Info("Downloading invited traders count");
            var requestResult = await _cIdCommunicator.SendRequestAsTask<ProtoSLGetMyInvitedTradersRes>(request, publicCancellationToken);
            if (requestResult.Succeed)
            {
                _logger.Info("Invited traders count downloaded");
                // Only a successful response updates the stored server total, which is cast to
                // int.
                MementoForCurrentUser.ServerInvitedTradersCount = (int) requestResult.Response.TotalActiveInvitedTradersCount;
            }
            else
            {
                _logger.Info("Invited traders count download failed");
            }

            // Cleared on failure too, so a failed request is retried by a broker change, login or
            // new-invited-trader event, not by Ready.
            _needsToTryToDownload = false;

            // Raised after both outcomes so listeners re-read the display string.
            InvitedTradersCountDisplayStringChanged.Raise();
        }

        /// <summary>
        /// The memento follows the current user, so the display string must be recomputed for the
        /// new counters.
        /// </summary>
        protected override void OnMementoForCurrentUserChanged()
        {
            ThreadAssert.AlwaysThreadIs(_threadKind);
            InvitedTradersCountDisplayStringChanged.Raise();
        }

        /// <summary>
        /// Undoes the constructor's setup before the base disposal. It disposes the operation and
        /// the callback subscription first, then detaches the three handlers.
        /// </summary>
        public override void Dispose()
        {
            ThreadAssert.AlwaysThreadIs(_threadKind);
            _downloadInvitedTradersCountOperation.Dispose();
            _protoSLNewInvitedTraderEventSubscription.Dispose();
            _cIdCommunicator.Ready -= SafeStartDownloadingDataIfNeeded;
            _cIdMainConnectionManager.LoggedIn -= SafeStartDownloadingData;
            _brokerConfigurationRepository.CurrentBrokerConfigurationChanged -= SafeStartDownloadingData;
            base.Dispose();
        }
    }
}
