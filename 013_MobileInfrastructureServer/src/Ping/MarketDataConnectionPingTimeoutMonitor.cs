using Core.Container;
using Core.Tools.Extensions;
using Core.Tools.Threading.Dispatcher;
using Core.Tools.Timers;
using Core.Tools.Timers.ActiveStateMainThreadTimer;
using Mobile.Domain.Connection;
using Mobile.Infrastructure.Server.Responses;

namespace Mobile.Infrastructure.Server.Ping;

/// <summary>
/// Pings the trading (market data) connection every few seconds while it is ready and the app is active: the
/// connection's ping handler times the round trip and answers with a MarketPingResponse. One ping is out at a
/// time; every tick that finds it still unanswered reports a timeout. A drop in readiness forgets it.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IMarketDataConnectionPingTimeoutMonitor))]
public sealed class MarketDataConnectionPingTimeoutMonitor : IMarketDataConnectionPingTimeoutMonitor
{
    private static readonly TimeSpan PingInterval = 5.Seconds();

    private readonly IServerCommunicator _communicator;
    private readonly IActiveStateMainThreadTimer _timer;
    private bool _isPingPending;

    public MarketDataConnectionPingTimeoutMonitor(
        IServerCommunicator communicator,
        IActiveStateMainThreadTimerFactory timerFactory,
        IMainThreadDispatcher mainThreadDispatcher)
    {
        _communicator = communicator;
        _communicator.IsReadyChanged += OnIsReadyChanged;
        _timer = timerFactory.Create(ScheduleMode.Periodic);
        _timer.Interval = PingInterval;
        _timer.Tick += OnTick;
        mainThreadDispatcher.TryExecuteSyncOrSchedule(() =>
        {
            _communicator.RegisterCallback<MarketPingResponse>(OnPingResponse);
            _timer.Start();
        }, nameof(MarketDataConnectionPingTimeoutMonitor) + ".Ctor");
    }

    public event Action PingTimeout;
    public event Action<TimeSpan> PingReceived;

    private void OnTick()
    {
        if (!_communicator.IsReady)
        {
            return;
        }

        if (_isPingPending)
        {
            PingTimeout.Raise();
            return;
        }

        _isPingPending = true;
        _communicator.SendRequestWithoutSubscription(new MarketPingRequest());
    }

    private void OnPingResponse(MarketPingResponse response, string cmdId)
    {
        if (!_isPingPending)
        {
            return;
        }

        _isPingPending = false;
        PingReceived.Raise(response.PingTime);
    }

    private void OnIsReadyChanged()
    {
        if (!_communicator.IsReady)
        {
            _isPingPending = false;
        }
    }

    public void Dispose()
    {
        _communicator.IsReadyChanged -= OnIsReadyChanged;
        _communicator.UnregisterCallback<MarketPingResponse>(OnPingResponse);
        _timer.Tick -= OnTick;
        _timer.Dispose();
    }
}
