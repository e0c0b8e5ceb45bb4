/*
 * Waits for the main connection to report Connected, then moves on to validating cached accounts.
 */
using Mobile.Domain.CId;

namespace Mobile.Infrastructure.Server.Managers.CidStateMachine.States {
    public class CidDisconnectedState : CidConnectionStateBase {
        public CidDisconnectedState() : base("CidDisconnectedState") { }

        public override void Enter() {
            base.Enter();
            CIdMainConnectionManager.Status.Invalidated += OnCIdConnectionStatusInvalidated;
            // Checks once on entry, so a connection that is already Connected moves on without
            // waiting for another Invalidated event.
            OnCIdConnectionStatusInvalidated();
        }

        public override void Exit() {
            CIdMainConnectionManager.Status.Invalidated -= OnCIdConnectionStatusInvalidated;
            base.Exit();
        }

        private void OnCIdConnectionStatusInvalidated() {
            if (CIdMainConnectionManager.Status.Value.State == CIdMainConnectionState.Connected) {
                Transition.MoveToCreateAccountIfNeededState();
            }
        }
    }
}
