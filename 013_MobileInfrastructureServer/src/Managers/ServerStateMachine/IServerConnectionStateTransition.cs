/*
 * Transitions among server connection states: disconnected with a reason, authenticated,
 * authenticating with the desired or any account, and the other-account dialog; MovedToState
 * reports the target.
 */
using Mobile.Domain.Connection;

namespace Mobile.Infrastructure.Server.Managers.ServerStateMachine;

public interface IServerConnectionStateTransition
{
    event Action<IServerConnectionState> MovedToState;

    void MoveToDisconnectedState( DisconnectReason disconnectReason );

    void MoveToAuthenticatedState();

    void MoveToAuthenticatingToServerWithDesiredAccountState();

    void MoveToAuthenticatingToServerWithAnyAccountState( bool showDialog );

    void MoveToShowAnotherAccountDialogState();
}
