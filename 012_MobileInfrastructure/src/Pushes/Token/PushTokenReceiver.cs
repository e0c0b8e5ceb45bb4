/*
 * Fetches the platform push token and stores it in the persistence service whenever it may have
 * changed. An update is tried once at construction and again on each Ready from the token library
 * and each Refreshed from the refresh event source, all routed to one handler. Dispose removes
 * both subscriptions.
 */
using System;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Extensions;
using Mobile.Infrastructure.Pushes.Token.Holder;

namespace Mobile.Infrastructure.Pushes.Token
{
    [Export(InstanceKind.SingleInstancePerApplication, typeof(IPushTokenReceiver))]
    public class PushTokenReceiver : IPushTokenReceiver, IDisposable
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(PushTokenReceiver));
        private readonly IPushTokenLibrary _pushTokenLibrary;
        private readonly IPushTokenPersistenceService _pushTokenPersistenceService;
        private readonly IPushTokenRefreshEventSource _pushTokenRefreshEventSource;
        private readonly IPushTokenSource _pushTokenSource;

        public PushTokenReceiver(IPushTokenLibrary pushTokenLibrary,
                                 IPushTokenRefreshEventSource pushTokenRefreshEventSource,
                                 IPushTokenSource pushTokenSource,
                                 IPushTokenPersistenceService pushTokenPersistenceService)
        {
            _pushTokenLibrary = pushTokenLibrary;
            _pushTokenRefreshEventSource = pushTokenRefreshEventSource;
            _pushTokenSource = pushTokenSource;
            _pushTokenPersistenceService = pushTokenPersistenceService;
            // Handlers are attached before the first direct call, so a Ready raised after
            // construction is not missed.
            _pushTokenRefreshEventSource.Refreshed += TryToUpdateToken;
            _pushTokenLibrary.Ready += TryToUpdateToken;
            TryToUpdateToken();
        }

        /// <summary>
        /// Does nothing until the library reports ready, and a null token from the source leaves
        /// the stored token untouched. A non-null token is written even when it equals the stored
        /// one, because the persistence setter itself ignores unchanged values.
        /// </summary>
        private async void TryToUpdateToken()
        {
            ThreadAssert.IsMain();

            if (_pushTokenLibrary.IsNotReady())
            {
                return;
            }

            var rowPushToken = await _pushTokenSource.GetTokenAsync();

            if (rowPushToken == null)
            {
                return;
            }

            _logger.Info($"Updating push token from {_pushTokenPersistenceService.Token.SecureString()} to {rowPushToken.SecureString()}");
            _pushTokenPersistenceService.Token = rowPushToken;
        }

        public void Dispose()
        {
            _pushTokenRefreshEventSource.Refreshed -= TryToUpdateToken;
            _pushTokenLibrary.Ready -= TryToUpdateToken;
        }
    }
}
