/*
 * Starting placeholder state that reports Disconnected and does nothing on Enter or Exit.
 */
using Mobile.Domain.Connection;

namespace Mobile.Infrastructure.Server.Managers.ServerStateMachine;

public class DummyInitialState : IServerConnectionState
{
    public ServerConnectionState ConnectionState => ServerConnectionState.Disconnected;

    public string Name => nameof(DummyInitialState);

    public void Enter()
    {
    }

    public void Exit()
    {
    }
}
