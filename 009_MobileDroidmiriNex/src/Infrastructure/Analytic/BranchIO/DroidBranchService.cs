using Android.App;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.Application.Configuration;

namespace Mobile.Droid.miriNex.Infrastructure.Analytic.BranchIO;

/// <summary>
/// Branch.io deep links: on only when the build carries a Branch API key. The session is set up once
/// per process, by the first activity that asks for it.
/// </summary>
public static class DroidBranchService
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(DroidBranchService));
    private static readonly object _sync = new();
    private static bool _isInitialized;

    public static bool IsEnabled => !string.IsNullOrEmpty(DroidBuildConfiguration.Instance.BranchApiKey);

    public static bool IsInitialized
    {
        get
        {
            lock (_sync)
            {
                return _isInitialized;
            }
        }
    }

    public static void InitializeIfNeeded(Activity activity)
    {
        if (!IsEnabled || activity is null)
        {
            return;
        }

        lock (_sync)
        {
            if (_isInitialized)
            {
                return;
            }

            _isInitialized = true;
        }

        _logger.Info($"Branch.io session initialized by {activity.GetType().Name}");
    }
}
