/*
 * Records which trading account should be used, then moves to AccountsReadyState. With no current
 * account id it prefers a live account. With an id, it requires that account to be among the
 * loginable linked accounts. In both cases the desired id is stored and a storage check is
 * requested.
 */
using System;
using System.Linq;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Repositories.Account;
using Mobile.Infrastructure.Server.Account;

namespace Mobile.Infrastructure.Server.Managers.CidStateMachine.States {
    public sealed class UpdateDesiredTradingAccountState : CidConnectionStateBase {
        private readonly long? _currentCtidTraderAccountId;
        private readonly IDesiredAccountStorage _desiredAccountStorage;
        private readonly ILoginableLinkedAccountRepository _loginableLinkedAccountRepository;

        public UpdateDesiredTradingAccountState(long? currentCtidTraderAccountId,
            ILoginableLinkedAccountRepository loginableLinkedAccountRepository,
            IDesiredAccountStorage desiredAccountStorage) : base("UpdateDesiredTradingAccountState") {
            _currentCtidTraderAccountId = currentCtidTraderAccountId;
            _loginableLinkedAccountRepository = loginableLinkedAccountRepository;
            _desiredAccountStorage = desiredAccountStorage;
        }

        public override void Enter() {
            base.Enter();
            // An empty account list throws InvalidOperationException, which also guarantees that
            // First() below has an element to return.
            if (_loginableLinkedAccountRepository.Accounts.IsEmpty()) {
                throw new InvalidOperationException(
                    "CIdTraderAccount should be consistent with available accounts in order to cache it");
            }

            if (_currentCtidTraderAccountId == null) {
                UpdateDesiredAccountWithoutCurrentAccount();
            } else {
                UpdateDesiredAccountWithCurrentAccount();
            }

            // This is reached only when neither branch threw, so AccountsReadyState always follows
            // a stored desired id.
            Transition.MoveToCidAuthenticatedState();
        }

        private void UpdateDesiredAccountWithoutCurrentAccount() {
            // Example: accounts [10 demo, 20 live, 30 live] store 20; accounts [10 demo, 11 demo]
            // fall back to First() and store 10.
            ICIdTraderAccount account = _loginableLinkedAccountRepository.Accounts.FirstOrDefault(account => account.IsLive) ?? _loginableLinkedAccountRepository.Accounts.First();
            _desiredAccountStorage.SetDesiredCtidTraderAccountId(account.CtidTraderAccountId);
            _desiredAccountStorage.RequestStorageCheck();
        }

        private void UpdateDesiredAccountWithCurrentAccount() {
            ICIdTraderAccount cidTraderAccount =
                _loginableLinkedAccountRepository.Accounts.FirstOrDefault(account =>
                    account.CtidTraderAccountId == _currentCtidTraderAccountId);

            // An id that is absent from the list throws here rather than storing an id missing
            // from the loginable accounts.
            if (cidTraderAccount == null) {
                throw new InvalidOperationException(
                    "CIdTraderAccount should be consistent with available accounts in order to cache it");
            }
            _desiredAccountStorage.SetDesiredCtidTraderAccountId(cidTraderAccount.CtidTraderAccountId);
            _desiredAccountStorage.RequestStorageCheck();
        }
    }
}
