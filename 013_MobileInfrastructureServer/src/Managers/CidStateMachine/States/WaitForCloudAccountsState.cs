using Core.Tools.Extensions;
using Mobile.Domain.Extensions;
using Mobile.Domain.Repositories.Account;

namespace Mobile.Infrastructure.Server.Managers.CidStateMachine.States {
    /// <summary>
    /// Waits for the first trader account to appear in the list, for example one the user opened
    /// on the web, and then chooses the desired account among those in the list.
    /// </summary>
    public sealed class WaitForCloudAccountsState : CidConnectionStateBase {
        private readonly ILoginableLinkedAccountRepository _loginableLinkedAccountRepository;

        public WaitForCloudAccountsState(ILoginableLinkedAccountRepository loginableLinkedAccountRepository)
            : base("WaitForCloudAccountsState") {
            _loginableLinkedAccountRepository = loginableLinkedAccountRepository;
        }

        public override void Enter() {
            base.Enter();
            _loginableLinkedAccountRepository.Accounts.Changed += OnAccountsChanged;
            OnAccountsChanged();
        }

        public override void Exit() {
            _loginableLinkedAccountRepository.Accounts.Changed -= OnAccountsChanged;
            base.Exit();
        }

        protected override void OnCIdConnectionNotReady() {
            base.OnCIdConnectionNotReady();
            Transition.MoveToCidDisconnectedState();
        }

        private void OnAccountsChanged() {
            if (_loginableLinkedAccountRepository.IsNotReady() || _loginableLinkedAccountRepository.Accounts.IsEmpty()) {
                return;
            }

            Transition.MoveToUpdateDesiredTradingAccountState(null);
        }
    }
}
