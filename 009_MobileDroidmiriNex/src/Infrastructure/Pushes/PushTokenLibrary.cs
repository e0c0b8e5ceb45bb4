/*
 * Ready-status provider for push tokens. It starts ready only when Google Play services were
 * reported available at construction, and it logs every change of its ready status.
 */
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Threading;
using Mobile.Droid.miriNex.Infrastructure.GooglePlayServices;
using Mobile.Domain.Application.Ready;
using Mobile.Infrastructure.Pushes;

namespace Mobile.Droid.miriNex.Infrastructure.Pushes
{
    public class PushTokenLibrary : ReadyStatusProviderBase, IPushTokenLibrary
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(PushTokenLibrary));

        public PushTokenLibrary(IGooglePlayServicesAvailabilityService googlePlayServicesAvailabilityService)
            : base(ThreadKind.Platform)
        {
            IsReady = googlePlayServicesAvailabilityService.IsAvailable;

            _logger.Info($"{nameof(PushTokenLibrary)} isReady = {IsReady}");
        }

        /// <summary>
        /// Logs first, then calls the base so the base change handling still runs.
        /// </summary>
        protected override void OnIsReadyStatusChanged()
        {
            _logger.Info($"{nameof(PushTokenLibrary)} OnIsReadyStatusChanged, isReady = {IsReady}");
            base.OnIsReadyStatusChanged();
        }
    }
}
