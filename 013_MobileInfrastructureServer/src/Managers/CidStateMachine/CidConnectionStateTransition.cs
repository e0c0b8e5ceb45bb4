/*
 * Builds the CID states. Each MoveTo method creates a fresh state object with the dependencies it
 * needs and announces it through MovedToState, leaving exit, initialization and entry to the
 * event's handler, the state machine. States reach these methods through their Transition property
 * to hand control to the next state. Nothing here decides which state follows which; that choice
 * is made in the states' own handlers.
 */
using System;
using Core.Container;

using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Connection;
using Mobile.Domain.Repositories.Account;
using Mobile.Domain.User;
using Mobile.Infrastructure.Server.Account;
using Mobile.Infrastructure.Server.CId.GuiSettings;
using Mobile.Infrastructure.Server.Managers.CidStateMachine.States;

namespace Mobile.Infrastructure.Server.Managers.CidStateMachine {
    [Export(typeof(ICidConnectionStateTransition))]
    public sealed class CidConnectionStateTransition : ICidConnectionStateTransition {
        /// <summary>
        /// The services held as Lazy are resolved through Value only when a transition that needs
        /// them first runs, not when this object is constructed.
        /// </summary>
        private readonly Lazy<IAutoCreateAccountErrorHandleStrategyService> _autoCreateAccountErrorHandleStrategyServiceLazy;
        private readonly Lazy<IAutoCreateNewTradingAccountService> _autoCreateNewTradingAccountServiceLazy;
        private readonly IBuildConfiguration _buildConfiguration;
        private readonly Lazy<ICIdLoggedInUserService> _cIdLoggedInUserService;
        private readonly Lazy<IDesiredAccountStorage> _desiredAccountProviderLazy;
        private readonly IGuiSettingsStorageUpdater _guiSettingsStorageUpdater;
        private readonly Lazy<ILastLoggedUserMementoMigrator> _lastLoggedUserMementoMigrator;
        private readonly Lazy<ILoginableLinkedAccountRepository> _loginableLinkedAccountRepositoryLazy;
        private readonly IPrivateCancellationTokenFactory _privateCancellationTokenFactory;

        public CidConnectionStateTransition(
            Lazy<ILoginableLinkedAccountRepository> loginableLinkedAccountRepositoryLazy,
            Lazy<IAutoCreateNewTradingAccountService> autoCreateNewTradingAccountServiceLazy,
            Lazy<IAutoCreateAccountErrorHandleStrategyService> autoCreateAccountErrorHandleStrategyServiceLazy,
            Lazy<IDesiredAccountStorage> desiredAccountProviderLazy,
            IPrivateCancellationTokenFactory privateCancellationTokenFactory,
            IGuiSettingsStorageUpdater guiSettingsStorageUpdater, IBuildConfiguration buildConfiguration, Lazy<ILastLoggedUserMementoMigrator> lastLoggedUserMementoMigrator, Lazy<ICIdLoggedInUserService> cIdLoggedInUserService) {
            _loginableLinkedAccountRepositoryLazy = loginableLinkedAccountRepositoryLazy;
            _autoCreateNewTradingAccountServiceLazy = autoCreateNewTradingAccountServiceLazy;
            _autoCreateAccountErrorHandleStrategyServiceLazy = autoCreateAccountErrorHandleStrategyServiceLazy;
            _desiredAccountProviderLazy = desiredAccountProviderLazy;
            _privateCancellationTokenFactory = privateCancellationTokenFactory;
            _guiSettingsStorageUpdater = guiSettingsStorageUpdater;
            _buildConfiguration = buildConfiguration;
            _lastLoggedUserMementoMigrator = lastLoggedUserMementoMigrator;
            _cIdLoggedInUserService = cIdLoggedInUserService;
        }

        public event Action<ICidConnectionState> MovedToState;

        public void MoveToCreateAccountIfNeededState() {
            // Builds ValidateCachedAccountsState; CidDisconnectedState calls this once the main
            // connection reports Connected.
            RaiseMovedToState(new ValidateCachedAccountsState(_loginableLinkedAccountRepositoryLazy.Value, _desiredAccountProviderLazy.Value, _lastLoggedUserMementoMigrator.Value, _cIdLoggedInUserService.Value));
        }

        public void MoveToCidDisconnectedState() {
            RaiseMovedToState(new CidDisconnectedState());
        }

        public void MoveToCidAuthenticatedState() {
            // Builds AccountsReadyState, which UpdateDesiredTradingAccountState moves to after it
            // stores the desired account.
            RaiseMovedToState(new AccountsReadyState());
        }

        public void MoveToWaitForCloudAccountsState() {
            RaiseMovedToState(new WaitForCloudAccountsState(_loginableLinkedAccountRepositoryLazy.Value));
        }

        /// <summary>
        /// Called from AutoCreateTradingAccountState with the new account's id, and through the
        /// state machine when the connection manager raises its verify request.
        /// </summary>
        public void MoveToWaitForCreatedAccountToBecomeAvailableState(long ctidTraderAccountId) {
            RaiseMovedToState(new WaitForCreatedAccountToBecomeAvailableState(ctidTraderAccountId,
                _loginableLinkedAccountRepositoryLazy.Value));
        }

        public void MoveToAutoCreateTradingAccountState() {
            // The factory is passed instead of a token, so each AutoCreateTradingAccountState
            // creates its own token, and cancelling it on exit does not affect later instances.
            RaiseMovedToState(new AutoCreateTradingAccountState(_autoCreateNewTradingAccountServiceLazy.Value,
                _autoCreateAccountErrorHandleStrategyServiceLazy.Value, _guiSettingsStorageUpdater, _buildConfiguration,
                _privateCancellationTokenFactory));
        }

        /// <summary>
        /// A null id makes the new state pick a live account or else the first account; a value
        /// makes it require that exact account.
        /// </summary>
        public void MoveToUpdateDesiredTradingAccountState(long? currentCtidTraderAccountId) {
            RaiseMovedToState(new UpdateDesiredTradingAccountState(currentCtidTraderAccountId,
                _loginableLinkedAccountRepositoryLazy.Value, _desiredAccountProviderLazy.Value));
        }

        private void RaiseMovedToState(ICidConnectionState connectionState) {
            // Every move goes through this event. This class never tracks the current state, so a
            // move takes effect only when a handler is subscribed.
            MovedToState.Raise(connectionState);
        }
    }
}
