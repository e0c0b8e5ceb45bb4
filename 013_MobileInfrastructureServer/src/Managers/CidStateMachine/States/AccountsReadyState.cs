/*
 * Stays put once accounts are ready until the main connection reports NotReady, then moves to
 * CidDisconnectedState.
 */
namespace Mobile.Infrastructure.Server.Managers.CidStateMachine.States {
    public class AccountsReadyState : CidConnectionStateBase {
        public AccountsReadyState() : base("AccountsReadyState") { }

        protected override void OnCIdConnectionNotReady() {
            base.OnCIdConnectionNotReady();
            Transition.MoveToCidDisconnectedState();
        }
    }
}
