/*
 * Subscribes the current push token through the communicator and records the last token that was
 * sent successfully. Token changes, communicator readiness and time-offset changes all start the
 * singular operation, and the constructor starts it once too. There is no one-time flag: every
 * trigger with a non-empty token and a ready communicator sends again, and each success updates
 * LastSentToken and raises TokenSent.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Core.Protobuf.CId.Messages;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Extensions;
using Mobile.Domain.Localization;
using Mobile.Domain.User;
using Mobile.Infrastructure.Pushes.Token.Holder;
using Mobile.ViewModels.Services;
using Mobile.Domain.Async;
using Mobile.Domain.Connection.Tasks;

namespace Mobile.Infrastructure.Pushes.Token.Sender
{
    [Export(InstanceKind.SingleInstancePerApplication, typeof(IPushTokenSender))]
    public sealed class PushTokenSender : IPushTokenSender, IDisposable
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(PushTokenSender));
        private readonly ISingularAsyncOperation _asyncOperation;
        private readonly IBuildConfiguration _buildConfiguration;
        private readonly ICIdCommunicator _cidCommunicator;
        private readonly ICurrentCultureService _currentCultureService;
        private readonly IPlatformKindProvider _platformKindProvider;
        private readonly IPushTokenPersistenceService _pushTokenPersistenceService;
        private readonly IUserTimeOffsetService _userTimeOffsetService;

        public PushTokenSender(IPushTokenPersistenceService pushTokenPersistenceService,
                               ICIdCommunicator cidCommunicator,
                               IPlatformKindProvider platformKindProvider,
                               ICurrentCultureService currentCultureService,
                               IUserTimeOffsetService userTimeOffsetService,
                               ISingularAsyncOperationFactory singularAsyncOperationFactory,
                               IBuildConfiguration buildConfiguration)
        {
            ThreadAssert.IsMain();

            _buildConfiguration = buildConfiguration;
            _pushTokenPersistenceService = pushTokenPersistenceService;
            _cidCommunicator = cidCommunicator;
            _platformKindProvider = platformKindProvider;
            _currentCultureService = currentCultureService;
            _userTimeOffsetService = userTimeOffsetService;
            _asyncOperation = singularAsyncOperationFactory.Create("PushTokenSender", TryToSendTokenAsync);
            // Starts as the empty string rather than null, so troubleshooting state shows an empty
            // value until the first successful send.
            LastSentToken = string.Empty;
            _pushTokenPersistenceService.TokenChanged += TryToSendToken;
            _cidCommunicator.Ready += TryToSendToken;
            _userTimeOffsetService.TimeOffsetChanged += TryToSendToken;

            TryToSendToken();
        }

        public event Action TokenSent;

        /// <summary>
        /// Updated only after a successful response; a failed send keeps the previous value, so it
        /// can lag behind the persisted token.
        /// </summary>
        public string LastSentToken { get; private set; }

        private void TryToSendToken()
        {
            _asyncOperation.Start(null, null);
        }

        private async Task TryToSendTokenAsync(IPublicCancellationToken publicCancellationToken)
        {
            // The token is read once into a local, so the request and LastSentToken use the same
            // value even if the persisted token changes while the request is awaited.
            var pushToken = _pushTokenPersistenceService.Token;

            if (pushToken.IsNullOrEmpty())
            {
                _logger.Info("Skip push token sending. _cIdMainConnectionManager.IsReady. Push token is null or empty.");
                return;
            }

            // This sender does not connect on its own; it returns and relies on the communicator's
            // Ready event to start the operation again.
            if (_cidCommunicator.IsNotReady())
            {
                _logger.Info($"Skip push token sending. _cIdMainConnectionManager.IsReady: {_cidCommunicator.IsReady}");
                return;
            }

            // The fields match the unauthorized request, except that the culture name goes into
            // Localization. The offset and culture are read on every run, so a TimeOffsetChanged
            // trigger resends the same token with the new offset.
            var proto = new ProtoCIDv1UserPushTokenSubscribeReq
            {
                RegistrationToken = pushToken,
                System = _platformKindProvider.IsIos ? ProtoCIDOperationSystem.Ios : ProtoCIDOperationSystem.Android,
                Localization = _currentCultureService.GetCurrentCultureName(),
                TimezoneShift = (long)_userTimeOffsetService.UserTimeOffset.TotalMilliseconds,
                ApplicationId = _buildConfiguration.ApplicationId
            };
            var response = await _cidCommunicator.SendRequestAsTask<ProtoCIDv1UserPushTokenSubscribeRes>(proto, publicCancellationToken);

            if (!response.Succeed)
            {
                _logger.Info("Error happened when tried to subscribe for push notification");
                return;
            }

            LastSentToken = pushToken;
            TokenSent.Raise();
            _logger.Info("Push token sending succeed");
        }

        /// <summary>
        /// Handlers are removed before the operation is disposed, so none of the three events
        /// reaches TryToSendToken once disposal begins.
        /// </summary>
        public void Dispose()
        {
            _pushTokenPersistenceService.TokenChanged -= TryToSendToken;
            _cidCommunicator.Ready -= TryToSendToken;
            _userTimeOffsetService.TimeOffsetChanged -= TryToSendToken;
            _asyncOperation.Dispose();
        }
    }
}
