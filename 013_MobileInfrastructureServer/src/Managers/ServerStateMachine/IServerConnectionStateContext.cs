/*
 * Context shared with server connection states: a main-thread timeout timer and the transition
 * object.
 */
using Core.Tools.Timers.PowerConsumingTimer;

namespace Mobile.Infrastructure.Server.Managers.ServerStateMachine;

public interface IServerConnectionStateContext
{
    IPowerConsumingMainThreadTimer TimeoutTimer { get; }
    IServerConnectionStateTransition Transition { get; }
}
