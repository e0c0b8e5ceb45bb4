/*
 * A server connection state with its status value, a name, and enter and exit hooks.
 */
using Mobile.Domain.Connection;

namespace Mobile.Infrastructure.Server.Managers.ServerStateMachine;

public interface IServerConnectionState
{
    ServerConnectionState ConnectionState { get; }
    string Name { get; }

    void Enter();

    void Exit();
}
