/*
 * Decides whether the algo app is enabled by combining a configuration gate with the server's algo
 * access list, and persists the answer in a memento. The Automate flag comes from the build
 * configuration in non-cross-broker builds and from the current broker configuration otherwise;
 * when it is off, every update path forces IsEnabled to false. Otherwise a singular async
 * operation requests the access list at construction, when the communicator becomes ready and when
 * the broker configuration changes, while server push events update the flag directly. Callers can
 * await TryWaitForBecomeEnabled, which either of these sources completes once access turns on.
 */
using Core.BrokerConfiguration;
using Core.Container;
using Core.Protobuf.Social;
using Core.Tools.Application;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.TimeoutHelpers;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Async;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Connection;
using Mobile.Domain.Parameters;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Mobile.Domain.Algo
{
    [Export(typeof(IAlgoAppEnabilityProvider))]
    public class AlgoAppEnabilityProvider : ReadyStatusWrapper, IAlgoAppEnabilityProvider
    {
        private const int AlgoAccessEventTimeoutInSeconds = 3;

        private readonly IDisposable _algoAccessChangeEventRegistration;
        private readonly AlgoAppEnabilityMemento _algoAppEnabilityMemento;
        private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;
        private readonly IBuildConfiguration _buildConfiguration;
        private readonly ICIdCommunicator _cIdCommunicator;
        private readonly ILogger _logger = LoggerFactory.GetClassLogger("AlgoAppEnabilityProvider");
        private readonly ISingularAsyncOperation _requestUpdateOperation;
        private readonly ITaskCompletionSourceService _taskCompletionSourceService;
        private bool _isEnabled;
        /// <summary>
        /// Holds the source of the most recent waiter; each TryWaitForBecomeEnabled call replaces
        /// it, so later updates signal only the latest one.
        /// </summary>
        private TaskCompletionSource<bool> _waitForEnabledTaskCompletionSource;

        public AlgoAppEnabilityProvider(ISingularAsyncOperationFactory singularAsyncOperationFactory,
            ICIdCommunicator cIdCommunicator, ITaskCompletionSourceService taskCompletionSourceService,
            IBrokerConfigurationRepository brokerConfigurationRepository, IBuildConfiguration buildConfiguration,
            AlgoAppEnabilityMemento algoAppEnabilityMemento)
        {
            IsReady = false;

            _cIdCommunicator = cIdCommunicator;
            _taskCompletionSourceService = taskCompletionSourceService;
            _brokerConfigurationRepository = brokerConfigurationRepository;
            _buildConfiguration = buildConfiguration;
            _algoAppEnabilityMemento = algoAppEnabilityMemento;

            // Seeds the flag from the persisted value so the last known state is available before
            // the server answers; the setter acts only if the value differs from the default
            // false, and no handler can be attached yet.
            IsEnabled = _algoAppEnabilityMemento.IsEnabled;

            // Only cross-broker builds read the broker configuration, so only they subscribe to
            // its changes; Dispose checks the same condition before unsubscribing.
            if (_buildConfiguration.CrossBrokerType != CrossBrokerType.NotCrossBroker)
                _brokerConfigurationRepository.CurrentBrokerConfigurationChanged += HandleCurrentBrokerConfigurationChanged;
            _cIdCommunicator.Ready += HandleCommunicatorReady;

            _algoAccessChangeEventRegistration =
                _cIdCommunicator.RegisterCallback<ProtoSLAlgoAccessChangeEvent>(HandleAlgoAccessChange);

            _requestUpdateOperation =
                singularAsyncOperationFactory.Create("RequestAlgoUpdate", RequestAlgoUpdate);
            _requestUpdateOperation.Start();
        }

        public bool IsEnabled
        {
            get => _isEnabled;
            private set
            {
                // Unchanged values return early, so the memento is written and EnabilityChanged is
                // raised only when the value actually flips.
                if (_isEnabled == value)
                    return;

                _isEnabled = value;
                _algoAppEnabilityMemento.IsEnabled = value;
                EnabilityChanged?.Invoke();
            }
        }

        public event Action EnabilityChanged;

        public async Task<bool> TryWaitForBecomeEnabled(IPublicCancellationToken cancellationToken)
        {
            // The configuration gate is checked first, so a disabled Automate flag returns false
            // even if IsEnabled still holds true from the memento.
            if (IsDisabledInConfigurations())
                return false;

            if (IsEnabled)
                return true;

            // A fresh source replaces any earlier one; the wait ends with true when an update or
            // access event signals it, and otherwise through the 3-second timeout or cancellation
            // handled by the task completion source service.
            _waitForEnabledTaskCompletionSource = _taskCompletionSourceService.CreateSource<bool>();
            return
                await _taskCompletionSourceService.WaitForTaskCompletionSourceWithTimeout(
                    _waitForEnabledTaskCompletionSource, 3.Seconds(), cancellationToken);
        }

        private bool IsDisabledInConfigurations()
        {
            // Example: in a non-cross-broker build with IsAutomateEnabled false this returns true,
            // whatever the broker configuration says.
            if (_buildConfiguration.CrossBrokerType == CrossBrokerType.NotCrossBroker)
                return !_buildConfiguration.IsAutomateEnabled;
            return !_brokerConfigurationRepository.CurrentBrokerConfiguration.IsAutomateEnabled;
        }

        private void HandleCurrentBrokerConfigurationChanged()
        {
            if (IsDisabledInConfigurations())
            {
                IsEnabled = false;
                return;
            }

            _logger.Info("CurrentBrokerConfiguration change, Automate is enabled, requesting update");
            _requestUpdateOperation.Start();
        }

        private async Task RequestAlgoUpdate(IPublicCancellationToken cancellationToken)
        {
            if (IsDisabledInConfigurations())
            {
                IsEnabled = false;
                IsReady = true;
                return;
            }

            // Cleared before the communicator check, so while the communicator is down the
            // provider reports not ready until HandleCommunicatorReady restarts the operation.
            IsReady = false;

            if (!_cIdCommunicator.IsReady)
                return;

            var result =
                await _cIdCommunicator.SendRequestAsTask<ProtoSLAlgoAccessListRes>(
                    new ProtoSLAlgoAccessListReq(), cancellationToken);

            // A failed request counts as disabled but still marks the provider ready with a
            // definite answer.
            if (!result.Succeed)
            {
                _logger.Info($"Failed to get algo access list: {result.Error}");
                IsEnabled = false;
                IsReady = true;
                return;
            }

            // An empty access list means no algo access; a single entry of any content is enough
            // to enable the app.
            if (!result.Response.Access.Any())
            {
                _logger.Info("Algo access list is empty");
                IsEnabled = false;
                IsReady = true;
                return;
            }

            IsEnabled = true;
            IsReady = true;
            // The field is not cleared after signalling, so later enabled updates signal the same
            // source again through the Try method.
            if (_waitForEnabledTaskCompletionSource != null)
                _taskCompletionSourceService.TrySetResultForSource(_waitForEnabledTaskCompletionSource, true);
        }

        /// <summary>
        /// Handles a server push event carrying the current access list; it updates IsEnabled but
        /// leaves IsReady unchanged.
        /// </summary>
        private void HandleAlgoAccessChange(ProtoSLAlgoAccessChangeEvent eventArgs, string cmdId)
        {
            if (IsDisabledInConfigurations())
            {
                IsEnabled = false;
                return;
            }

            _logger.Info($"Algo access changed, access count: {eventArgs.Access.Count}");
            // Example: an event with zero entries sets IsEnabled to false and signals nothing,
            // while one or more entries set it to true and complete a pending waiter.
            IsEnabled = eventArgs.Access.Any();
            if (IsEnabled && _waitForEnabledTaskCompletionSource != null)
                _taskCompletionSourceService.TrySetResultForSource(_waitForEnabledTaskCompletionSource, true);
        }

        private void HandleCommunicatorReady()
        {
            _logger.Info("Communicator became ready, requesting update");
            _requestUpdateOperation.Start();
        }

        public override void Dispose()
        {
            if (_buildConfiguration.CrossBrokerType != CrossBrokerType.NotCrossBroker)
            {
                _brokerConfigurationRepository.CurrentBrokerConfigurationChanged -=
                    HandleCurrentBrokerConfigurationChanged;
            }
            _cIdCommunicator.Ready -= HandleCommunicatorReady;
            _algoAccessChangeEventRegistration.Dispose();
            _requestUpdateOperation.Dispose();

            base.Dispose();
        }
    }
}
