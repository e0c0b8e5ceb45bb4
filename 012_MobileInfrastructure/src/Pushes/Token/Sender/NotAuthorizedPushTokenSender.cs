/*
 * Registers the device's push token for a user who has never logged in, over a dedicated
 * connection created from the factory. The constructor wires three triggers (token change,
 * connection readiness change, time-offset change) to one method that starts the singular
 * operation, then starts it once itself. The operation body checks, in order, a one-time sent
 * flag, the token, the login history and the connection, and it sends only when all of them pass.
 * After one success the flag stays set, so every later trigger returns at once.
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
using Mobile.Domain.CId;
using Mobile.Domain.Extensions;
using Mobile.Domain.Localization;
using Mobile.Domain.User;
using Mobile.Infrastructure.CId;
using Mobile.Infrastructure.Pushes.Token.Holder;
using Mobile.ViewModels.Services;
using Mobile.Domain.Async;
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Tasks;

namespace Mobile.Infrastructure.Pushes.Token.Sender
{
    [Export(InstanceKind.SingleInstancePerApplication, typeof(INotAuthorizedPushTokenSender))]
    public class NotAuthorizedPushTokenSender : INotAuthorizedPushTokenSender, IDisposable
    {
        private readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(NotAuthorizedPushTokenSender));
        private readonly ICIdAuthenticationService _authenticationService;
        private readonly IBuildConfiguration _buildConfiguration;
        private readonly ICIdConnection _cIdConnection;
        private readonly ICurrentCultureService _currentCultureService;
        private readonly ISingularAsyncOperation _operation;
        private readonly IPlatformKindProvider _platformKindProvider;
        private readonly IPushTokenPersistenceService _pushTokenPersistenceService;
        private readonly IUserTimeOffsetService _userTimeOffsetService;
        /// <summary>
        /// Set only after a successful response and never cleared, so each instance completes at
        /// most one successful registration.
        /// </summary>
        private bool _isDataSent;

        public NotAuthorizedPushTokenSender(Func<string, ICIdConnection> cIdConnectionFactory,
                                            ICIdAuthenticationService authenticationService,
                                            IPlatformKindProvider platformKindProvider,
                                            ICurrentCultureService currentCultureService,
                                            IPushTokenPersistenceService pushTokenPersistenceService,
                                            IBuildConfiguration buildConfiguration,
                                            IUserTimeOffsetService userTimeOffsetService,
                                            ISingularAsyncOperationFactory singularAsyncOperationFactory)
        {
            ThreadAssert.IsMain();

            _cIdConnection = cIdConnectionFactory.Invoke("(PushTokenSender)");
            _authenticationService = authenticationService;
            _platformKindProvider = platformKindProvider;
            _currentCultureService = currentCultureService;
            _pushTokenPersistenceService = pushTokenPersistenceService;
            _buildConfiguration = buildConfiguration;
            _userTimeOffsetService = userTimeOffsetService;
            _operation = singularAsyncOperationFactory.Create("NotAuthorizedPushTokenSender", TryToSendTokenAsync);
            _pushTokenPersistenceService.TokenChanged += TryToSendToken;
            _cIdConnection.IsReadyChanged += TryToSendToken;
            _userTimeOffsetService.TimeOffsetChanged += TryToSendToken;

            TryToSendToken();
        }

        private async Task TryToSendTokenAsync(IPublicCancellationToken token)
        {
            if (_isDataSent)
            {
                return;
            }

            if (_pushTokenPersistenceService.Token.IsNullOrEmpty())
            {
                _logger.Info("Skip push token sending. _cIdMainConnectionManager.IsReady. Push token is null or empty.");
                return;
            }

            // Users who have ever logged in are skipped; this class covers only the
            // never-logged-in case.
            if (_authenticationService.IsUserWasLoggedIn())
            {
                _logger.Info("Skip push token sending. User was logged in.");
                return;
            }

            // When the connection is not ready, this run starts a connect and returns; the
            // IsReadyChanged subscription from the constructor lets a later readiness change start
            // the operation again, which is how the send is retried once the connection is up.
            if (_cIdConnection.IsNotReady())
            {
                _cIdConnection.Connect();
                _logger.Info($"Skip push token sending. _cIdMainConnectionManager.IsReady: {_cIdConnection.IsReady}");
                return;
            }

            // Any platform that is not iOS is reported as Android. TimezoneShift is the user
            // offset in whole milliseconds: +03:00 becomes 10800000 and -05:30 becomes -19800000.
            var proto = new ProtoCIDUnauthorizedClientSubscribePushTokenReq
            {
                System = _platformKindProvider.IsIos ? ProtoCIDOperationSystem.Ios : ProtoCIDOperationSystem.Android,
                TimezoneShift = (long)_userTimeOffsetService.UserTimeOffset.TotalMilliseconds,
                ApplicationId = _buildConfiguration.ApplicationId,
                PreferredLanguage = _currentCultureService.GetCurrentCultureName(),
                RegistrationToken = _pushTokenPersistenceService.Token
            };
            var response = await _cIdConnection.SendRequestAsTask<ProtoCIDUnauthorizedClientSubscribePushTokenRes>(proto, token);

            // A failed response leaves _isDataSent false, so the next trigger tries again.
            if (!response.Succeed)
            {
                _logger.Info("Error happened when tried to subscribe for push notification");
                return;
            }

            // The flag is set before Disconnect, so an IsReadyChanged raised while disconnecting
            // finds it set and returns without sending.
            _isDataSent = true;
            _logger.Info("Push token sending succeed");
            _cIdConnection.Disconnect(DisconnectReason.None);
        }

        private void TryToSendToken()
        {
            _operation.Start(null, null);
        }

        /// <summary>
        /// The operation is disposed and the handlers are removed before the connection itself is
        /// disposed, so no handler of this class is still attached to it at that point.
        /// </summary>
        public void Dispose()
        {
            _operation.Dispose();
            _pushTokenPersistenceService.TokenChanged -= TryToSendToken;
            _cIdConnection.IsReadyChanged -= TryToSendToken;
            _userTimeOffsetService.TimeOffsetChanged -= TryToSendToken;
            _cIdConnection.Dispose();
        }
    }
}
