/*
 * Both tracking methods build a string map and hand it to Send. Send either queues the event under
 * a lock or forwards it to the Firebase service. Initialize sets the flag and copies the queue
 * inside the lock, then logs the copy outside it. Calls that arrive afterwards go straight to
 * Firebase.
 */
using System.Collections.Generic;
using Core.Container;
using Mobile.Infrastructure.Analytic.CustomInAppEvents;
using Mobile.ViewModels.Services.Analytic;

namespace Mobile.Infrastructure.Analytic;

/// <summary>
/// Reports shown screens and screen events to Firebase Analytics. What is tracked before Initialize
/// is kept and sent, in order, when Initialize runs.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IScreenAnalyticService))]
public sealed class ScreenAnalyticService : IScreenAnalyticService
{
    private const string ScreenViewEventName = "screen_view";
    private const string ScreenNameParameter = "screen_name";
    private const string CategoryParameter = "category";
    private const string LabelParameter = "label";

    private readonly IFirebaseAnalyticsService _firebaseAnalyticsService;
    private readonly object _lock = new();
    private readonly List<(string EventName, Dictionary<string, string> Data)> _pending = [];
    private bool _isInitialized;

    public ScreenAnalyticService(IFirebaseAnalyticsService firebaseAnalyticsService)
    {
        _firebaseAnalyticsService = firebaseAnalyticsService;
    }

    public void TrackScreen(string screenName)
    {
        // A null or empty screen name is dropped, not queued.
        if (string.IsNullOrEmpty(screenName))
        {
            return;
        }

        Send(ScreenViewEventName, new Dictionary<string, string> { [ScreenNameParameter] = screenName });
    }

    public void TrackEvent(string eventName, string eventCategory, string eventLabel = null)
    {
        // The category key is always set, even when its value is null; the label key is set only
        // when a label is given.
        var data = new Dictionary<string, string> { [CategoryParameter] = eventCategory };
        if (eventLabel != null)
        {
            data[LabelParameter] = eventLabel;
        }

        Send(eventName, data);
    }

    public void Initialize()
    {
        List<(string EventName, Dictionary<string, string> Data)> pending;
        lock (_lock)
        {
            // A second call returns here, so the backlog is sent at most once.
            if (_isInitialized)
            {
                return;
            }

            _isInitialized = true;
            // The copy is taken inside the lock so the Firebase calls below run without holding
            // _lock, and other threads are not kept waiting on them.
            pending = [.. _pending];
            _pending.Clear();
        }

        foreach (var (eventName, data) in pending)
        {
            _firebaseAnalyticsService.LogEvent(eventName, data);
        }
    }

    private void Send(string eventName, Dictionary<string, string> data)
    {
        lock (_lock)
        {
            if (!_isInitialized)
            {
                _pending.Add((eventName, data));
                return;
            }
        }

        _firebaseAnalyticsService.LogEvent(eventName, data);
    }
}
