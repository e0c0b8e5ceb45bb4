/*
 * Drives the CID connection states. It owns the current state and swaps it whenever the transition
 * object raises MovedToState, exiting the old state before initializing and entering the new one.
 * A request from the connection manager to verify a created account is forwarded as a move to the
 * wait-for-created-account state. Dispose detaches both handlers and exits whatever state is
 * current.
 */
using System;
using Core.Container;

using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Repositories.Account;
using Mobile.Infrastructure.Server.Managers.CidStateMachine.States;

namespace Mobile.Infrastructure.Server.Managers.CidStateMachine {
    [Export(typeof(ICidConnectionStateMachine))]
    public class CidConnectionStateMachine : ICidConnectionStateMachine, IDisposable {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger("CidConnectionStateMachine");
        private readonly ICidConnectionStateTransition _cidConnectionStateTransition;
        private readonly ICIdMainConnectionManager _cIdMainConnectionManager;

        private ICidConnectionState _state;

        public CidConnectionStateMachine(ICIdMainConnectionManager cIdMainConnectionManager,
            ICidConnectionStateTransition cidConnectionStateTransition) {
            _cIdMainConnectionManager = cIdMainConnectionManager;
            _cidConnectionStateTransition = cidConnectionStateTransition;
            _cIdMainConnectionManager.VerifyCreatedAccountIsReadyRequested += MoveToWaitForCreatedAccountToBecomeAvailableState;
            _cidConnectionStateTransition.MovedToState += OnMovedToState;
            // Starts in CidDisconnectedState without an exit step, since there is no earlier
            // state, so _state is set from construction onward.
            OnEnterState(new CidDisconnectedState());
        }

        private void MoveToWaitForCreatedAccountToBecomeAvailableState(long cidTraderAccountId) {
            _cidConnectionStateTransition.MoveToWaitForCreatedAccountToBecomeAvailableState(cidTraderAccountId);
        }

        private void OnMovedToState(ICidConnectionState newState) {
            ICidConnectionState oldState = _state;
            _logger.Info("Moving {0} -> {1}", oldState.Name, newState.Name);
            OnExitState(oldState);
            OnEnterState(newState);
            _logger.Info("Finished moving {0} -> {1}", oldState.Name, newState.Name);
        }

        private static void OnExitState(ICidConnectionState oldState) {
            _logger.Info("Exiting state {0}", oldState.Name);
            oldState.Exit();
        }

        private void OnEnterState(ICidConnectionState newState) {
            _logger.Info("Entering state {0}", newState.Name);
            // _state is set before Initialize and Enter, so a transition raised from inside Enter
            // exits this new state rather than the old one; CidDisconnectedState and
            // UpdateDesiredTradingAccountState both do this. The outer "Finished moving" log then
            // runs after the nested move has completed.
            _state = newState;
            newState.Initialize(_cIdMainConnectionManager, _cidConnectionStateTransition);
            newState.Enter();
        }

        public void Dispose() {
            _cIdMainConnectionManager.VerifyCreatedAccountIsReadyRequested -= MoveToWaitForCreatedAccountToBecomeAvailableState;
            _cidConnectionStateTransition.MovedToState -= OnMovedToState;
            OnExitState(_state);
        }
    }
}
