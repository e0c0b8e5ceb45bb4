/*
 * Holds what every connection state shares: one main-thread timeout timer with ordinary-delay
 * scheduling and a 30-second interval, and the transition object states use to request moves.
 * Disposing the context disposes the timer.
 */
using System;
using Core.Tools.Timers;
using Core.Tools.Timers.PowerConsumingTimer;
using Core.Container;

namespace Mobile.Infrastructure.Server.Managers.ServerStateMachine;

[Export(typeof(IServerConnectionStateContext))]
public class ServerConnectionStateContext : IServerConnectionStateContext
{
    private readonly TimeSpan _connectingTimeout = TimeSpan.FromSeconds(30.0);

    public ServerConnectionStateContext(
        IPowerConsumingMainThreadTimerFactory timerFactory,
        IServerConnectionStateTransition serverConnectionStateTransition)
    {
        Transition = serverConnectionStateTransition;
        // The interval is set once here; states reuse this timer rather than creating their own.
        TimeoutTimer = timerFactory.Create(scheduleMode: ScheduleMode.OrdinaryDelay);
        TimeoutTimer.Interval = _connectingTimeout;
    }

    public IPowerConsumingMainThreadTimer TimeoutTimer { get; }
    public IServerConnectionStateTransition Transition { get; }

    public void Dispose()
    {
        TimeoutTimer.Dispose();
    }
}
