/*
 * Base for connection states: it copies the context's shared timeout timer and transition object
 * into protected properties. Enter and Exit are empty defaults that states override.
 */
using Core.Tools.Timers.PowerConsumingTimer;
using Mobile.Domain.Connection;

namespace Mobile.Infrastructure.Server.Managers.ServerStateMachine;

public abstract class ServerConnectionStateBase : IServerConnectionState
{
    protected ServerConnectionStateBase(IServerConnectionStateContext context)
    {
        TimeoutTimer = context.TimeoutTimer;
        Transition = context.Transition;
    }

    protected IPowerConsumingMainThreadTimer TimeoutTimer { get; }
    protected IServerConnectionStateTransition Transition { get; }

    public abstract ServerConnectionState ConnectionState { get; }

    public abstract string Name { get; }

    public virtual void Enter()
    {
    }

    public virtual void Exit()
    {
    }
}
