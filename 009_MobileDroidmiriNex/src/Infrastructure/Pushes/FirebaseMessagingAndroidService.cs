/*
 * Non-exported Android service that receives Firebase Cloud Messaging events. It forwards incoming
 * messages, and notice of token refreshes, to the shared handlers in DroidInfrastructureServices,
 * logging each one.
 */
using Android.App;
using Core.Tools.Application.Instrumentation.Log;
using Firebase.Messaging;
using Mobile.Droid.Infrastructure;

namespace Mobile.Droid.miriNex.Infrastructure.Pushes
{
    [Service(Exported = false)]
    [IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    public class FirebaseMessagingAndroidService : FirebaseMessagingService
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(FirebaseMessagingAndroidService));

        public override void OnMessageReceived(RemoteMessage message)
        {
            base.OnMessageReceived(message);
            _logger.Info("OnMessageReceived");
            DroidInfrastructureServices.PushReceiver.OnMessageReceived(message);
        }

        public override void OnNewToken(string token)
        {
            base.OnNewToken(token);
            _logger.Info("Token is updated: " + token);
            // Only signals that the token changed. The new token is not passed on, so listeners
            // must fetch it again, for example through PushTokenSource.
            DroidInfrastructureServices.PushTokenRefreshEventSource.OnTokenRefresh();
        }
    }
}
