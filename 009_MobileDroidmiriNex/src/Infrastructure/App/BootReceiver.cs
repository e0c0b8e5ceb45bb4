/*
 * Registers a non-exported receiver for the boot-completed broadcast that only logs that it was
 * received and ignores the intent.
 */
using Android.App;
using Android.Content;
using Core.Tools.Application.Instrumentation.Log;

namespace Mobile.Droid.miriNex.Infrastructure.App
{
    [BroadcastReceiver(Exported = false)]
    [IntentFilter(new[] { Intent.ActionBootCompleted })]
    public class BootReceiver : BroadcastReceiver
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(BootReceiver));

        public override void OnReceive(Context context, Intent? intent)
        {
            _logger.Info("OnReceive");
        }
    }
}
