/*
 * Starts the push subsystem in one call by resolving its services in a fixed order. Start first
 * resolves the notification service and starts draining the push processing queue, then resolves
 * the token receiver and both token senders. Resolving each Lazy constructs its service, and those
 * constructors do the real wiring: the receiver and the senders subscribe to their events and make
 * a first attempt at fetching or sending the token. The resolved instances are then held in fields
 * for the bootstrapper's lifetime.
 */
using System;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Infrastructure.Pushes.Messages;
using Mobile.Infrastructure.Pushes.Token;
using Mobile.Infrastructure.Pushes.Token.Sender;
using Mobile.Infrastructure.Pushes.Messages.Notifications;

namespace Mobile.Infrastructure.Pushes
{
    [Export(InstanceKind.SingleInstancePerApplication, typeof(IPushSystemBootstrapper))]
    public class PushSystemBootstrapper : IPushSystemBootstrapper
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(PushSystemBootstrapper));
        private readonly Lazy<IPushTokenReceiver> _pushTokenReceiverLazy;
        private readonly Lazy<IPushTokenSender> _pushTokenSenderLazy;
        private readonly Lazy<INotAuthorizedPushTokenSender> _notAuthorizedPushTokenSenderLazy;
        private readonly Lazy<IPushNotificationService> _pushNotificationServiceLazy;
        private readonly Lazy<IPushProcessingService> _pushProcessingServiceLazy;

        private IPushTokenReceiver _pushTokenReceiver;
        private IPushTokenSender _pushTokenSender;
        private INotAuthorizedPushTokenSender _notAuthorizedPushTokenSender;
        private IPushNotificationService _pushNotificationService;

        public PushSystemBootstrapper(Lazy<IPushTokenReceiver> pushTokenReceiverLazy,
                                      Lazy<IPushTokenSender> pushTokenSenderLazy,
                                      Lazy<INotAuthorizedPushTokenSender> notAuthorizedPushTokenSenderLazy,
                                      Lazy<IPushNotificationService> pushNotificationServiceLazy,
                                      Lazy<IPushProcessingService> pushProcessingServiceLazy)
        {
            _pushTokenReceiverLazy = pushTokenReceiverLazy;
            _pushTokenSenderLazy = pushTokenSenderLazy;
            _notAuthorizedPushTokenSenderLazy = notAuthorizedPushTokenSenderLazy;
            _pushNotificationServiceLazy = pushNotificationServiceLazy;
            _pushProcessingServiceLazy = pushProcessingServiceLazy;
        }

        public void Start()
        {
            _logger.Info("PushSystem is starting");

            InitializeMessagesHandling();
            InitializeTokenHandling();

            _logger.Info("PushSystem is started");
        }

        /// <summary>
        /// The receiver is resolved before the senders, but the order does not decide whether a
        /// token gets sent: each sender's constructor subscribes to TokenChanged and then tries a
        /// send with whatever token is already persisted, so a token stored earlier is still picked
        /// up.
        /// </summary>
        private void InitializeTokenHandling()
        {
            _pushTokenReceiver = _pushTokenReceiverLazy.Value;
            _pushTokenSender = _pushTokenSenderLazy.Value;
            _notAuthorizedPushTokenSender = _notAuthorizedPushTokenSenderLazy.Value;
        }

        private void InitializeMessagesHandling()
        {
            _pushNotificationService = _pushNotificationServiceLazy.Value;
            _pushProcessingServiceLazy.Value.StartProcessing();
        }
    }
}
