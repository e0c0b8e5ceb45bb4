/*
 * Builds a troubleshooting snapshot of the push system from three lazily resolved services: the
 * persisted token, whether the token library is ready, and the sender's last successfully sent
 * token.
 */
using System;
using Core.Container;
using Mobile.Domain.Application;
using Mobile.Infrastructure.Pushes.Token.Holder;
using Mobile.Infrastructure.Pushes.Token.Sender;

namespace Mobile.Infrastructure.Pushes.Troubleshooting
{
    [Export(InstanceKind.SingleInstancePerApplication, typeof(ITroubleshootingServiceStateProvider))]
    public class PushSystemTroubleshootingStateProvider : ITroubleshootingServiceStateProvider
    {
        private readonly Lazy<IPushTokenLibrary> _pushTokenLibraryLazy;
        private readonly Lazy<IPushTokenPersistenceService> _pushTokenPersistenceServiceLazy;
        private readonly Lazy<IPushTokenSender> _pushTokenSenderLazy;

        public PushSystemTroubleshootingStateProvider(Lazy<IPushTokenPersistenceService> pushTokenPersistenceServiceLazy,
                                                      Lazy<IPushTokenLibrary> pushTokenLibraryLazy,
                                                      Lazy<IPushTokenSender> pushTokenSenderLazy)
        {
            _pushTokenPersistenceServiceLazy = pushTokenPersistenceServiceLazy;
            _pushTokenLibraryLazy = pushTokenLibraryLazy;
            _pushTokenSenderLazy = pushTokenSenderLazy;
        }

        /// <summary>
        /// Each call builds a new state object. Reading the Lazy values resolves the services on
        /// first use, so calling this before the bootstrapper has started can construct
        /// PushTokenSender, whose constructor subscribes to events and tries a send.
        /// </summary>
        public IServiceState GetState()
        {
            return new PushSystemState
            {
                PersistedToken = _pushTokenPersistenceServiceLazy.Value.Token,
                PushTokenLibraryIsReady = _pushTokenLibraryLazy.Value.IsReady,
                LastSentToken = _pushTokenSenderLazy.Value.LastSentToken
            };
        }
    }
}
