/*
 * Tracks outstanding activity requests in _handlers. RegisterOneTimeHandler stores each handler
 * under a fresh code, and OnActivityResult removes that entry and calls the handler.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Threading.Asserts;

namespace Mobile.Droid.miriNex.Infrastructure.ActivityResultsHandling;

/// <summary>
/// Hands out request codes from a counter that stays in Android's 16-bit range and remembers which
/// handler each belongs to until its result arrives. Used on the UI thread only.
/// </summary>
public class ActivityResultsService : IActivityResultsService
{
    private const int FirstRequestCode = 1000;
    private const int LastRequestCode = ushort.MaxValue;

    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(ActivityResultsService));

    private readonly Dictionary<int, (IActivityResultsHandler Handler, string RequestName)> _handlers = new();
    /// <summary>
    /// Starts one below FirstRequestCode, so the first code issued is 1000.
    /// </summary>
    private int _lastRequestCode = FirstRequestCode - 1;

    public int RegisterOneTimeHandler(IActivityResultsHandler handler, string requestName)
    {
        ThreadAssert.IsUI();

        int requestCode = NextRequestCode();
        _handlers[requestCode] = (handler, requestName);

        return requestCode;
    }

    public void OnActivityResult(int requestCode, Result resultCode, Intent? data)
    {
        ThreadAssert.IsUI();

        // Remove both finds and drops the registration, so each handler gets at most one result.
        // An unknown or repeated code is only logged.
        if (!_handlers.Remove(requestCode, out var registration))
        {
            _logger.Info($"No handler for activity result {requestCode} ({resultCode})");
            return;
        }

        _logger.Info($"Activity result {requestCode} ({resultCode}) for {registration.RequestName}");
        registration.Handler.OnActivityResult(requestCode, resultCode, data);
    }

    private int NextRequestCode()
    {
        do
        {
            // Wraps from 65535 back to 1000, so codes below 1000 are never issued. The loop skips
            // codes still awaiting a result: after a wrap with 1000 pending, the next code is
            // 1001.
            _lastRequestCode = _lastRequestCode >= LastRequestCode ? FirstRequestCode : _lastRequestCode + 1;
        }
        while (_handlers.ContainsKey(_lastRequestCode));

        return _lastRequestCode;
    }
}
