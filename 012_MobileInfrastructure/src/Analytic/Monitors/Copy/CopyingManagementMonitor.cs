/*
 * Subscribes in the constructor to the source's three copying events and turns each into one
 * tracked analytics event; Dispose removes the same three handlers. Each handler starts TrackAsync
 * without awaiting it and passes a lambda that builds its own event type from the follower's
 * strategy details. The lookup, the optional equity fetch and the error handling therefore live in
 * one place. Stop and restart ask for equity, while start reports the deposit that came with its
 * event.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Mobile.Domain.Analytic;
using Mobile.Domain.Analytic.Events;
using Mobile.Domain.Analytic.Events.Copy;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Followers.CopyingManagement;
using Mobile.Domain.Copy.Followers.Equity;

namespace Mobile.Infrastructure.Analytic.Monitors.Copy;

/// <summary>
/// Sends one analytics event per copying start, stop or restart, with the strategy's figures. The
/// follower is looked up by id; an unknown follower sends nothing.
/// </summary>
[Export(InstanceKind.Singleton, typeof(ICopyingManagementMonitor))]
public sealed class CopyingManagementMonitor : ICopyingManagementMonitor, IDisposable
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(CopyingManagementMonitor));

    private readonly IAnalyticService _analyticService;
    private readonly ICopyingManagementEventSource _copyingManagementEventSource;
    private readonly IFollowerEquityProvider _followerEquityProvider;
    private readonly IFollowerRepository _followerRepository;

    public CopyingManagementMonitor(ICopyingManagementEventSource copyingManagementEventSource,
        IFollowerRepository followerRepository, IFollowerEquityProvider followerEquityProvider,
        IAnalyticService analyticService)
    {
        _copyingManagementEventSource = copyingManagementEventSource;
        _followerRepository = followerRepository;
        _followerEquityProvider = followerEquityProvider;
        _analyticService = analyticService;

        // The delegates hold a reference to this instance, so the source keeps it reachable until
        // Dispose detaches them.
        _copyingManagementEventSource.CopyingStarted += OnCopyingStarted;
        _copyingManagementEventSource.CopyingStopped += OnCopyingStopped;
        _copyingManagementEventSource.CopyingRestarted += OnCopyingRestarted;
    }

    private void OnCopyingStarted(long followerId, decimal deposit)
    {
        // The task is discarded on purpose: TrackAsync catches its own exceptions, and the event
        // source gets control back at once.
        _ = TrackAsync(followerId, (follower, _) =>
        {
            var details = follower.StrategyProvider.Details;
            return new CopyingStartedEvent(follower.StrategyProvider.Id, DateTime.UtcNow, details.ProviderAllTimeTwroi,
                details.Leverage, details.DepositCurrency, details.IsLive, deposit, followerId);
        }, needsEquity: false);
    }

    private void OnCopyingStopped(long followerId)
    {
        _ = TrackAsync(followerId, (follower, equity) =>
        {
            var details = follower.StrategyProvider.Details;
            return new CopyingStoppedEvent(follower.StrategyProvider.Id, DateTime.UtcNow, details.ProviderAllTimeTwroi,
                details.Leverage, details.DepositCurrency, details.IsLive, equity, followerId);
        }, needsEquity: true);
    }

    private void OnCopyingRestarted(long followerId)
    {
        _ = TrackAsync(followerId, (follower, equity) =>
        {
            var details = follower.StrategyProvider.Details;
            // This event's constructor takes the timestamp after equity, unlike the start and stop
            // events, so argument order must be checked when editing.
            return new CopyingRestartedEvent(follower.StrategyProvider.Id, details.ProviderAllTimeTwroi, details.Leverage,
                details.DepositCurrency, details.IsLive, equity, DateTime.UtcNow, followerId);
        }, needsEquity: true);
    }

    /// <summary>
    /// The lambda receives the looked-up follower and either the fetched equity or 0, and it runs
    /// only after the follower check passed.
    /// </summary>
    private async Task TrackAsync(long followerId, Func<IFollower, decimal, IAnalyticEvent> createEvent, bool needsEquity)
    {
        try
        {
            var follower = await _followerRepository.TryGetAsync(followerId);
            // One null-conditional chain covers a missing follower, a missing strategy provider
            // and missing details; all three log and send nothing.
            if (follower?.StrategyProvider?.Details == null)
            {
                _logger.Info($"Copying event of unknown follower {followerId} is not tracked");
                return;
            }

            // A null equity from the provider becomes 0, as does equity for events that do not ask
            // for it, so a start event is always built with 0 and ignores it.
            var equity = needsEquity
                ? await _followerEquityProvider.GetFollowerEquityAsync(follower, PublicCancellationToken.None) ?? 0m
                : 0m;

            _analyticService.Track(createEvent(follower, equity));
        }
        catch (Exception exception)
        {
            // Failures in the lookup, the equity fetch, event building or Track are logged and
            // swallowed, since no caller awaits this task.
            _logger.Error(exception, "Tracking a copying event failed");
        }
    }

    public void Dispose()
    {
        _copyingManagementEventSource.CopyingStarted -= OnCopyingStarted;
        _copyingManagementEventSource.CopyingStopped -= OnCopyingStopped;
        _copyingManagementEventSource.CopyingRestarted -= OnCopyingRestarted;
    }
}
