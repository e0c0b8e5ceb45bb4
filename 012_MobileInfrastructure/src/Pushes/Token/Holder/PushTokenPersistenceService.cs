/*
 * Keeps the current push token in the injected memento, persists it on change and raises
 * TokenChanged so the token senders can react.
 */
using System;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Persistence;

namespace Mobile.Infrastructure.Pushes.Token.Holder
{
    [Export(InstanceKind.SingleInstancePerApplication, typeof(IPushTokenPersistenceService))]
    public class PushTokenPersistenceService : IPushTokenPersistenceService
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(PushTokenPersistenceService));
        private readonly PushTokenHolderMemento _memento;
        private readonly IPersistenceService _persistenceService;

        public PushTokenPersistenceService(PushTokenHolderMemento memento,
                                           IPersistenceService persistenceService)
        {
            ThreadAssert.IsMain();

            _memento = memento;
            _persistenceService = persistenceService;
        }

        public event Action TokenChanged;

        public string Token
        {
            get => _memento.Token;
            // Assigning an equal value, null over null included, returns early with no save, log
            // or event, so repeated refreshes of an unchanged token cause no resend. A real change
            // updates the memento, requests a save under the name Token, logs a masked token or an
            // empty-token note, then raises TokenChanged.
            set
            {
                if (value == _memento.Token)
                {
                    return;
                }

                _memento.Token = value;
                _persistenceService.SaveAsync(nameof(Token));
                _logger.Info(value != null ? $"QA: Push token saved {value.SecureString()}" : "QA: Empty push token saved");
                TokenChanged.Raise();
            }
        }
    }
}
