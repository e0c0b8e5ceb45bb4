/*
 * Waits for an account whose id matches the one given at construction, checking on entry and on
 * every Changed event of the account collection. The entry check matters because the account may
 * already be listed. The first match moves on with that id; a lost Cid connection moves to the
 * disconnected state instead. Exit removes the handler.
 */
using System.Linq;
using Mobile.Domain.Repositories.Account;

namespace Mobile.Infrastructure.Server.Managers.CidStateMachine.States {
    /// <summary>
    /// Waits until a just created trader account shows up in the account list, then makes it the
    /// desired account.
    /// </summary>
    public sealed class WaitForCreatedAccountToBecomeAvailableState : CidConnectionStateBase {
        /// <summary>
        /// Id of the account being waited for, fixed for this state instance.
        /// </summary>
        private readonly long _ctidTraderAccountId;
        private readonly ILoginableLinkedAccountRepository _loginableLinkedAccountRepository;

        public WaitForCreatedAccountToBecomeAvailableState(long ctidTraderAccountId,
            ILoginableLinkedAccountRepository loginableLinkedAccountRepository)
            : base("WaitForCreatedAccountToBecomeAvailableState") {
            _ctidTraderAccountId = ctidTraderAccountId;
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
            // All is true for an empty list, so an empty list keeps waiting; any account with the
            // matching id ends the wait.
            if (_loginableLinkedAccountRepository.Accounts.All(account => account.CtidTraderAccountId != _ctidTraderAccountId)) {
                return;
            }

            Logger.Info($"Created account {_ctidTraderAccountId} is available");
            Transition.MoveToUpdateDesiredTradingAccountState(_ctidTraderAccountId);
        }
    }
}
