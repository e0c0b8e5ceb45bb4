/*
 * Ends the application on request: on the UI thread, or scheduled onto it, it finishes the last
 * activity through the finish service, logs, then kills its own process by its PID.
 */
using Core.Tools;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Services;
using Core.Tools.Threading.Dispatcher;
using Mobile.Droid.ViewModels.Navigation;
using Android.OS;

namespace Mobile.Droid.miriNex.Infrastructure.App;

public class KillApplicationService : IKillApplicationService
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(KillApplicationService));

    private readonly IFinishActivityService _finishActivityService;
    private readonly IUIThreadDispatcher _uiThreadDispatcher;

    public KillApplicationService(IFinishActivityService finishActivityService, IUIThreadDispatcher uiThreadDispatcher)
    {
        _finishActivityService = finishActivityService;
        _uiThreadDispatcher = uiThreadDispatcher;
    }

    public void KillApplication()
    {
        _uiThreadDispatcher.TryExecuteSyncOrSchedule(() =>
        {
            _finishActivityService.FinishLastActivity();

            _logger.Info("Application is being killed manually");
            // Killing the process ends execution immediately, so the log line and the activity
            // finish must come before this call.
            Process.KillProcess(Process.MyPid());
        }, $"{nameof(KillApplicationService)}.{nameof(KillApplication)}", PublicCancellationToken.None);
    }
}
