/*
 * On entry subscribes to the loginable linked account repository and makes one decision once its
 * list is ready. For the signed-in user it migrates the last-logged-user memento, then tells the
 * transition object which state comes next from the account count and the stored desired id. The
 * handler unsubscribes itself on success and Exit unsubscribes too, so at most one decision is
 * made per entry. A lost Cid connection leaves for the disconnected state.
 */
using System.Linq;
using Mobile.Domain.Connection;
using Mobile.Domain.Repositories.Account;
using Mobile.Domain.User;
using Mobile.Infrastructure.Server.Account;

namespace Mobile.Infrastructure.Server.Managers.CidStateMachine.States {
    /// <summary>
    /// Entered once the user is signed in to the account server. Waits for the account list,
    /// then moves on: with no accounts to creating one; otherwise to choosing the desired account,
    /// keeping the stored one when it is still in the list.
    /// </summary>
    public sealed class ValidateCachedAccountsState : CidConnectionStateBase {
        private readonly ICIdLoggedInUserService _cIdLoggedInUserService;
        private readonly IDesiredAccountStorage _desiredAccountStorage;
        private readonly ILastLoggedUserMementoMigrator _lastLoggedUserMementoMigrator;
        private readonly ILoginableLinkedAccountRepository _loginableLinkedAccountRepository;

        public ValidateCachedAccountsState(ILoginableLinkedAccountRepository loginableLinkedAccountRepository,
            IDesiredAccountStorage desiredAccountStorage, ILastLoggedUserMementoMigrator lastLoggedUserMementoMigrator,
            ICIdLoggedInUserService cIdLoggedInUserService) : base("ValidateCachedAccountsState") {
            _loginableLinkedAccountRepository = loginableLinkedAccountRepository;
            _desiredAccountStorage = desiredAccountStorage;
            _lastLoggedUserMementoMigrator = lastLoggedUserMementoMigrator;
            _cIdLoggedInUserService = cIdLoggedInUserService;
        }

        public override void Enter() {
            base.Enter();
            _loginableLinkedAccountRepository.IsReadyChanged += OnAccountsIsReadyChanged;
            // The list may already be loaded, in which case no IsReadyChanged follows.
            OnAccountsIsReadyChanged();
        }

        public override void Exit() {
            // Covers leaving the state before the list ever became ready.
            _loginableLinkedAccountRepository.IsReadyChanged -= OnAccountsIsReadyChanged;
            base.Exit();
        }

        protected override void OnCIdConnectionNotReady() {
            base.OnCIdConnectionNotReady();
            Transition.MoveToCidDisconnectedState();
        }

        private void OnAccountsIsReadyChanged() {
            if (!_loginableLinkedAccountRepository.IsReady) {
                return;
            }

            // Unsubscribes before deciding so a later readiness change cannot start a second
            // transition out of this state.
            _loginableLinkedAccountRepository.IsReadyChanged -= OnAccountsIsReadyChanged;
            // One snapshot serves the migration, the count check and the id lookup, so all three
            // see the same accounts.
            var accounts = _loginableLinkedAccountRepository.Accounts.ToList();

            var user = _cIdLoggedInUserService.LoggedInUser;
            // With no signed-in user the migration is skipped, but the account choice still goes
            // ahead.
            if (user != null) {
                _lastLoggedUserMementoMigrator.MigrateToCidReaderAccountIdMementoIfNeeded(accounts, user.UserId);
            }

            if (accounts.Count == 0) {
                Logger.Info("No trader accounts, creating one if the settings allow it");
                Transition.MoveToAutoCreateTradingAccountState();
                return;
            }

            var desiredId = _desiredAccountStorage.DesiredCtidTraderAccountId;
            // Example: stored id 42 with accounts 17 and 42 passes 42 on; stored id 99, or no
            // stored id, passes null instead.
            var desiredIsKnown = desiredId != null && accounts.Any(account => account.CtidTraderAccountId == desiredId.Value);
            Logger.Info($"{accounts.Count} trader accounts, desired account {(desiredIsKnown ? "found" : "not found")}");
            Transition.MoveToUpdateDesiredTradingAccountState(desiredIsKnown ? desiredId : null);
        }
    }
}
