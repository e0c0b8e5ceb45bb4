/*
 * Disposable server connection state machine exposing the current state and restart, with
 * disconnection, authentication and reconnection-needed events; StateChanged passes two states.
 */
using Mobile.Domain.Connection;
using System;

namespace Mobile.Infrastructure.Server.Managers.ServerStateMachine;

public interface IServerConnectionStateMachine : IDisposable
{
    ServerConnectionState ConnectionState { get; }

    event Action<DisconnectReason> Disconnected;
    event Action Authenticated;
    event Action AuthenticationTimeoutNeedReconnection;

    event Action<IServerConnectionState, IServerConnectionState> StateChanged;

    void Restart();
}
