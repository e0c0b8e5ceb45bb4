/*
 * Routes analytics calls to the Amplitude service. Identify with a user id, Reset and Track are
 * continuations of the _initialization task, so calls made before Initialize wait and run
 * afterwards. Identify with a property dictionary sends at once. Track resolves a handler per
 * event on the main-thread scheduler. Send logs every event name but forwards it only when the
 * build enables Amplitude.
 */
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Tasks;
using Mobile.Domain.Analytic;
using Mobile.Domain.Analytic.Events;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Services;
using Mobile.Infrastructure.Analytic.Events.Handlers;

namespace Mobile.Infrastructure.Analytic;

/// <summary>
/// Sends tracked events, named and described by their handlers, and the user's identity to Amplitude when
/// the build enables it. Events tracked before Initialize are sent once it has run.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IAnalyticService))]
public sealed class AnalyticService : IAnalyticService
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(AnalyticService));

    private readonly IAmplitudeAnalyticsService _amplitudeAnalyticsService;
    private readonly IBuildConfiguration _buildConfiguration;
    /// <summary>
    /// Lazy defers creating the handlers factory until the first tracked event runs.
    /// </summary>
    private readonly Lazy<IAnalyticEventHandlersFactory> _handlersFactory;
    private readonly ITaskSchedulersProvider _taskSchedulersProvider;
    /// <summary>
    /// RunContinuationsAsynchronously keeps the waiting continuations from running inline inside
    /// Initialize's TrySetResult call.
    /// </summary>
    private readonly TaskCompletionSource<object> _initialization = new(TaskCreationOptions.RunContinuationsAsynchronously);

    public AnalyticService(IBuildConfiguration buildConfiguration, IAmplitudeAnalyticsService amplitudeAnalyticsService, Lazy<IAnalyticEventHandlersFactory> handlersFactory,
        ITaskSchedulersProvider taskSchedulersProvider)
    {
        _taskSchedulersProvider = taskSchedulersProvider;
        _buildConfiguration = buildConfiguration;
        _amplitudeAnalyticsService = amplitudeAnalyticsService;
        _handlersFactory = handlersFactory;
    }

    public Task Initialization => _initialization.Task;

    public void Initialize()
    {
        // TrySetResult makes repeated calls harmless, because only the first completes the task.
        _initialization.TrySetResult(null);
    }

    public void Identify(Dictionary<string, object> userProperties)
    {
        // Property values become strings through Convert.ToString. Unlike the deferred calls, this
        // sends at once, even before Initialize.
        Send("identify", userProperties.ToDictionary(pair => pair.Key, pair => Convert.ToString(pair.Value)));
    }

    public void Identify(string userId)
    {
        Initialization.ContinueWith(_ =>
        {
            if (_buildConfiguration.IsAmplitudeAnalyticsEnabled)
            {
                _amplitudeAnalyticsService.Identify(userId);
            }
        }, TaskScheduler.Default);
    }

    public void Reset()
    {
        Initialization.ContinueWith(_ =>
        {
            if (_buildConfiguration.IsAmplitudeAnalyticsEnabled)
            {
                _amplitudeAnalyticsService.Reset();
            }
        }, TaskScheduler.Default);
    }

    public void Track(IAnalyticEvent analyticEvent)
    {
        Initialization.ContinueWith(_ =>
        {
            var handler = _handlersFactory.Value.Create(analyticEvent);
            // The handler's read-only properties are copied into a new Dictionary because Send
            // takes a Dictionary.
            Send(handler.EventName, handler.CreateProperties(analyticEvent).ToDictionary(pair => pair.Key, pair => pair.Value));
        }, _taskSchedulersProvider.MainThread); // the handlers read main-thread state
    }

    private void Send(string eventName, Dictionary<string, string> properties)
    {
        _logger.Info($"Event {eventName}");
        if (_buildConfiguration.IsAmplitudeAnalyticsEnabled)
        {
            _amplitudeAnalyticsService.LogEvent(eventName, properties);
        }
    }
}
