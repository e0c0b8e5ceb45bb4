/*
 * Tries to create a trading account automatically. On entry it first applies GUI settings for the
 * build's name. It then attempts creation at once and again whenever the creation service reports
 * Ready. Success moves on to waiting for the new account, and failure moves to waiting for cloud
 * accounts. A dropped connection returns to disconnected. One token, cancelled on exit, ties all
 * of these steps to this state's lifetime.
 */
using System;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Connection;
using Mobile.Domain.Extensions;
using Mobile.Domain.Promises;
using Mobile.Infrastructure.Server.CId.GuiSettings;

namespace Mobile.Infrastructure.Server.Managers.CidStateMachine.States {
    public class AutoCreateTradingAccountState : CidConnectionStateBase {
        private readonly IAutoCreateAccountErrorHandleStrategyService _autoCreateAccountErrorHandleStrategyService;
        private readonly IAutoCreateNewTradingAccountService _autoCreateNewTradingAccountService;
        private readonly IBuildConfiguration _buildConfiguration;
        private readonly IPrivateCancellationToken _cancellationToken;
        private readonly IGuiSettingsStorageUpdater _guiSettingsStorageUpdater;

        public AutoCreateTradingAccountState(IAutoCreateNewTradingAccountService autoCreateNewTradingAccountService,
            IAutoCreateAccountErrorHandleStrategyService autoCreateAccountErrorHandleStrategyService,
            IGuiSettingsStorageUpdater guiSettingsStorageUpdater, IBuildConfiguration buildConfiguration,
            IPrivateCancellationTokenFactory privateCancellationTokenFactory) : base(
            "AutoCreateTradingAccountState") {
            _autoCreateNewTradingAccountService = autoCreateNewTradingAccountService;
            _autoCreateAccountErrorHandleStrategyService = autoCreateAccountErrorHandleStrategyService;
            _guiSettingsStorageUpdater = guiSettingsStorageUpdater;
            _buildConfiguration = buildConfiguration;
            _cancellationToken = privateCancellationTokenFactory.Create();
        }

        public override void Exit() {
            _autoCreateNewTradingAccountService.Ready -= CreateAccountIfPossible;
            // Cancelling also aborts a CreateAccount call that is still running, because that call
            // received the same token's system form.
            _cancellationToken.Cancel();
            base.Exit();
        }

        public override async void Enter() {
            base.Enter();
            await _guiSettingsStorageUpdater.ApplyAsync(_buildConfiguration.OriginalImmutableSimplifiedName,
                _cancellationToken.PublicToken).HandleCancellation();
            // Exit may run while ApplyAsync is awaited. Returning here keeps the Ready handler
            // from being attached after Exit has already removed it, which would otherwise leave
            // an exited state reacting to Ready.
            if (_cancellationToken.IsCanceled) {
                return;
            }
            _autoCreateNewTradingAccountService.Ready += CreateAccountIfPossible;
            // Called directly once in case the service is already ready when the subscription is
            // made.
            CreateAccountIfPossible();
        }

        private void CreateAccountIfPossible() {
            if (_autoCreateNewTradingAccountService.IsNotReady()) {
                return;
            }

            _autoCreateNewTradingAccountService.CreateAccount(_cancellationToken.SystemThreadingToken)
                .OnSuccess(OnAccountCreated)
                .OnFailure(OnFailedToCreatedAccount);
        }

        private void OnFailedToCreatedAccount(AuthenticationActionResult result) {
            // The state moves first, and only then does the error strategy handle the failed
            // result.
            Transition.MoveToWaitForCloudAccountsState();
            _autoCreateAccountErrorHandleStrategyService.Handle(result);
        }

        private void OnAccountCreated(AuthenticationActionResult result) {
            Transition.MoveToWaitForCreatedAccountToBecomeAvailableState(result.TraderAccount.CtidTraderAccountId);
        }

        protected override void OnCIdConnectionNotReady() {
            base.OnCIdConnectionNotReady();
            Transition.MoveToCidDisconnectedState();
        }
    }
}
