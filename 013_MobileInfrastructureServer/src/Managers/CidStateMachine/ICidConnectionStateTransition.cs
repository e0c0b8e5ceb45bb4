/*
 * Moves the CId state machine between states; each Move call names its target, some carrying
 * trader account ids, and MovedToState reports the new state.
 */
namespace Mobile.Infrastructure.Server.Managers.CidStateMachine;

public interface ICidConnectionStateTransition
{
    event Action<ICidConnectionState> MovedToState;

    void MoveToCreateAccountIfNeededState();
    void MoveToCidDisconnectedState();
    void MoveToCidAuthenticatedState();
    void MoveToUpdateDesiredTradingAccountState( long? currentCtidTraderAccountId );
    void MoveToWaitForCloudAccountsState();
    void MoveToWaitForCreatedAccountToBecomeAvailableState( long ctidTraderAccountId );
    void MoveToAutoCreateTradingAccountState();
}
