/*
 * One state in the CId connection state machine; Initialize supplies the context manager and
 * transition that the state then exposes, with Enter and Exit hooks.
 */
using Mobile.Domain.CId.Authentication;

namespace Mobile.Infrastructure.Server.Managers.CidStateMachine;

public interface ICidConnectionState
{
    string Name { get; }
    ICIdMainConnectionManager CIdMainConnectionManager { get; }

    ICidConnectionStateTransition Transition { get; }

    void Initialize( ICIdMainConnectionManager context, ICidConnectionStateTransition transition );

    void Enter();

    void Exit();
}
