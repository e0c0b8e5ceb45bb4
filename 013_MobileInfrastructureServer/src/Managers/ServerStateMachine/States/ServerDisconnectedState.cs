/*
 * Server disconnected state that waits until there is both a desired trading account id and at
 * least one cached loginable account, then chooses how to authenticate. If the desired account is
 * in the cached list, it logs in with that account. Otherwise it resets the desired account and
 * logs in with any account, passing a flag for the rejected-shared-accounts error. The check
 * reruns whenever the cached list changes or a storage check is requested, until the state exits.
 */
using System.Linq;
using Core.Tools.Application.Instrumentation;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Account;
using Mobile.Domain.Connection;
using Mobile.Domain.Repositories.Account;
using Mobile.Infrastructure.Server.Account;

namespace Mobile.Infrastructure.Server.Managers.ServerStateMachine.States {
    public class ServerDisconnectedState : ServerConnectionStateBase {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger("ServerConnectionStateMachine");
        private readonly IDesiredAccountStorage _desiredAccountStorage;
        private readonly ILoginableCachedAccountRepository _loginableCachedAccountRepository;
        private readonly IRejectedSharedAccountsService _rejectedSharedAccountsService;

        public ServerDisconnectedState(DisconnectReason disconnectReason, IServerConnectionStateContext context,
            ILoginableCachedAccountRepository loginableCachedAccountRepository, IDesiredAccountStorage desiredAccountStorage, IRejectedSharedAccountsService rejectedSharedAccountsService) : base(context) {
            _loginableCachedAccountRepository = loginableCachedAccountRepository;
            _desiredAccountStorage = desiredAccountStorage;
            _rejectedSharedAccountsService = rejectedSharedAccountsService;
            _logger.Info($"DisconnectedState constructor, disconnectReason: {disconnectReason}");
            DisconnectReason = disconnectReason;
        }

        public override ServerConnectionState ConnectionState => ServerConnectionState.Disconnected;
        public override string Name => "ServerDisconnectedState";
        public DisconnectReason DisconnectReason { get; }

        public override void Enter() {
            ThreadAssert.IsMain();
            _logger.Info($"{Name}: Enter");

            // Stops the connecting timeout so it does not fire while this state waits for accounts
            // for as long as needed.
            TimeoutTimer.Stop();
            _logger.Info("Connecting timeout timer has been stopped.");
            // Both events feed the same check. Exit removes them, so a later account change cannot
            // trigger a transition out of a state that is no longer current.
            _loginableCachedAccountRepository.Accounts.Changed += TryMoveToAuthenticatingToServer;
            _desiredAccountStorage.StorageStateCheckRequested += TryMoveToAuthenticatingToServer;
            // Runs once immediately in case both conditions already hold on entry.
            TryMoveToAuthenticatingToServer();
        }

        public override void Exit() {
            _logger.Info("Exit");
            _loginableCachedAccountRepository.Accounts.Changed -= TryMoveToAuthenticatingToServer;
            _desiredAccountStorage.StorageStateCheckRequested -= TryMoveToAuthenticatingToServer;
            base.Exit();
        }

        private void TryMoveToAuthenticatingToServer() {
            _logger.Info($"{Name}: has desired account: {_desiredAccountStorage.DesiredCtidTraderAccountId != null && _desiredAccountStorage.DesiredCtidTraderAccountId != 0}");
            if (TestTools.AreEnabled) {
                _logger.Info($"{Name}:_desiredAccountStorage.DesiredCtidTraderAccountId: {_desiredAccountStorage.DesiredCtidTraderAccountId}");
            }
            _logger.Info($"{Name}: Linked accounts count: {_loginableCachedAccountRepository.Accounts.Count}");
            // A null desired id or an empty cached list ends the attempt quietly, and one of the
            // subscribed events runs it again later.
            if (_desiredAccountStorage.DesiredCtidTraderAccountId == null) {
                return;
            }

            if (_loginableCachedAccountRepository.Accounts.Count == 0) {
                return;
            }

            if (!HasDesiredAccountInAccountList()) {
                _logger.Info($"{Name}: No desired account in account list, trying to login with any account.");
                bool shouldShowRejectedSharedAccountsError;
                if (TestTools.AreEnabled) {
                    foreach (var account in _loginableCachedAccountRepository.Accounts) {
                        _logger.Info(
                            $"Account: CtidTraderAccountId: {account.CtidTraderAccountId}, name: {account.AccountName}");
                    }
                }
                // Evaluated before Reset, so the rejected-accounts service is asked about the
                // desired account as it stood; true means that account is not among the rejected
                // ones. Example: desired 42, cached [10, 20], 42 rejected gives a false flag, then
                // a reset, then login with any account.
                shouldShowRejectedSharedAccountsError = !_rejectedSharedAccountsService.ContainsDesiredAccount();
                _desiredAccountStorage.Reset();
                Transition.MoveToAuthenticatingToServerWithAnyAccountState(shouldShowRejectedSharedAccountsError);
            } else {
                _logger.Info($"{Name}: Desired account is in account list, trying to login with desired account.");
                Transition.MoveToAuthenticatingToServerWithDesiredAccountState();
            }
        }

        private bool HasDesiredAccountInAccountList() {
            // Compares against the nullable desired id. The null case has already returned, so a
            // match means an equal value.
            return _loginableCachedAccountRepository.Accounts.Any(account =>
                account.CtidTraderAccountId == _desiredAccountStorage.DesiredCtidTraderAccountId);
        }
    }
}
