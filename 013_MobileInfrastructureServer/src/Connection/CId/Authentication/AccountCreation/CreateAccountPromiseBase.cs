/*
 * Wraps the creation of a default linked account in a promise that completes with an
 * AuthenticationActionResult. The constructor subscribes to the controller's outcome events and to
 * three readiness signals, and wraps GetParametersAndExecute in a singular async operation that
 * subclasses start. That operation waits for the parameters provider, stores the parameters and
 * calls TryCreateAccount, which the readiness events also call. A call that finds parameters,
 * connection, GUI settings and controller all ready detaches the readiness handlers and invokes
 * the subclass's CreateAccount. The controller's Succeeded or Failed event then completes the
 * promise, and Cleanup removes every handler and disposes the operation and the cancellation
 * registration.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Mobile.Domain.Account;
using Mobile.Domain.Async;
using AccountType = Core.GuiSettings.Model.AccountCreation.AccountType;
using EnvironmentType = Mobile.Domain.Account.EnvironmentType;
using Mobile.Domain.Connection;
using Mobile.Domain.Extensions;
using Core.GuiSettings.Model;
using Core.GuiSettings.Model.AccountCreation;
using Mobile.Domain.GuiSettings;
using Mobile.Domain.Promises;
using Mobile.Domain.Services;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Mobile.Infrastructure.Server.Services;

namespace Mobile.Infrastructure.Server.Connection.CId.Authentication.AccountCreation
{
    public abstract class CreateAccountPromiseBase<TSection> : Promise<AuthenticationActionResult>
        where TSection : ISettingsSection
    {
        /// <summary>
        /// The logger name combines the class name with the closed TSection type, so the demo,
        /// OAuth demo and live variants log under different names.
        /// </summary>
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger($"{nameof(CreateAccountPromiseBase<TSection>)}<{typeof(TSection)}>");
        private readonly CancellationTokenRegistration _cancellationTokenRegistration;
        private readonly ICIdMainConnectionStatusProvider _cIdConnectionManager;
        private readonly ICreateAccountController _createAccountController;
        private readonly ICreateDefaultLinkedAccountParamsProvider _defaultLinkedAccountParamsProvider;
        private readonly EnvironmentType _environmentType;
        private readonly IGuiSettings<TSection> _guiSettings;
        protected readonly ISingularAsyncOperation GetParametersAndExecuteOperation;
        /// <summary>
        /// Stays null until GetParametersAndExecute assigns it; TryCreateAccount treats null as
        /// "not ready yet", so no account can be requested before the parameters exist.
        /// </summary>
        private CreateDefaultLinkedAccountParams _parameters;

        [Obsolete("Use async await instead")]
        protected CreateAccountPromiseBase(EnvironmentType environmentType,
            CancellationToken cancellationToken,
            ICreateAccountController createAccountController,
            IGuiSettings<TSection> guiSettings,
            ICIdMainConnectionStatusProvider cIdConnectionManager,
            ICreateDefaultLinkedAccountParamsProvider defaultLinkedAccountParamsProvider,
            ISingularAsyncOperationFactory singularAsyncOperationFactory)
            : base(cancellationToken)
        {
            _environmentType = environmentType;
            _createAccountController = createAccountController;
            _guiSettings = guiSettings;
            _cIdConnectionManager = cIdConnectionManager;
            _defaultLinkedAccountParamsProvider = defaultLinkedAccountParamsProvider;
            // The outcome handlers stay attached after the readiness handlers are removed, so the
            // controller's result still reaches the promise.
            _createAccountController.Succeeded += OnSucceeded;
            _createAccountController.Failed += OnFailed;
            // Each of the three readiness signals re-runs the same readiness check, so the last
            // dependency to become ready is the one that triggers creation.
            _createAccountController.Ready += TryCreateAccount;
            _cIdConnectionManager.IsReadyChanged += TryCreateAccount;
            _guiSettings.Ready += TryCreateAccount;

            GetParametersAndExecuteOperation = singularAsyncOperationFactory.Create(
                $"{nameof(CreateAccountPromiseBase<TSection>)} {nameof(GetParametersAndExecuteOperation)}",
                GetParametersAndExecute);

            // Cancelling the caller's token cancels the in-flight parameter work; the registration
            // is disposed in Cleanup.
            _cancellationTokenRegistration = cancellationToken.Register(() => GetParametersAndExecuteOperation.Cancel());
        }

        /// <summary>
        /// Awaits the provider's readiness with HandleCancellation applied. If the token then
        /// reports cancellation, the promise completes as Unknown and no parameters are read.
        /// Otherwise the parameters are built for this promise's environment and the readiness
        /// check is run.
        /// </summary>
        private async Task GetParametersAndExecute(Core.Tools.Cancellation.IPublicCancellationToken publicCancellationToken)
        {
            await _defaultLinkedAccountParamsProvider.ReadyAsync(publicCancellationToken).HandleCancellation();

            if (publicCancellationToken.IsCanceled)
            {
                RaiseUnknownResult();
                return;
            }

            _parameters = _defaultLinkedAccountParamsProvider.CreateForAccountType(_environmentType);
            TryCreateAccount();
        }

        private void TryCreateAccount()
        {
            // All four conditions must hold at the same time. For example, if the parameters
            // arrive while the GUI settings are still loading, this returns early, and the later
            // _guiSettings.Ready event re-enters here and proceeds.
            if (_parameters == null || _cIdConnectionManager.IsNotReady() || _guiSettings.IsNotReady() || _createAccountController.IsNotReady())
            {
                return;
            }

            // The readiness handlers are removed before CreateAccount runs, so a later readiness
            // change cannot send a second creation request.
            UnsubscribeFromReadyChanged();
            CreateAccount(_parameters, _guiSettings.Section);
        }

        private void Unsubscribe()
        {
            _createAccountController.Succeeded -= OnSucceeded;
            _createAccountController.Failed -= OnFailed;
            _createAccountController.Ready -= TryCreateAccount;
            _cIdConnectionManager.IsReadyChanged -= TryCreateAccount;
            _guiSettings.Ready -= TryCreateAccount;
        }

        private void UnsubscribeFromReadyChanged()
        {
            _createAccountController.Ready -= TryCreateAccount;
            _cIdConnectionManager.IsReadyChanged -= TryCreateAccount;
            _guiSettings.Ready -= TryCreateAccount;
        }

        private void OnSucceeded(AccountCreatedArgs accountCreatedArgs)
        {
            RaiseCompleted(new AuthenticationActionResult(accountCreatedArgs.TraderAccount));
        }

        private void RaiseUnknownResult()
        {
            _logger.Warn("Failed to get default linked account parameters");
            RaiseCompleted(AuthenticationActionResult.Unknown);
        }

        private void RaiseFailedResult(CreateAccountError error)
        {
            _logger.Warn("Failed to create account.");
            // A Validation error maps to DepositCurrencyInvalid; every other error maps to
            // Unknown.
            RaiseCompleted(error == CreateAccountError.Validation
                ? AuthenticationActionResult.DepositCurrencyInvalid
                : AuthenticationActionResult.Unknown);
        }

        protected abstract void CreateAccount(CreateDefaultLinkedAccountParams parameters, TSection guiSettingsSection);

        private void OnFailed(CreateAccountError createAccountError)
        {
            RaiseFailedResult(createAccountError);
        }

        protected AccountArrangementType GetAccountArrangementType(AccountType accountType)
        {
            // Nfa and All both map to Nfa, and MarginFx maps to itself. Any other value goes to
            // HandleUnknownEnumValue with Nfa and the class name.
            switch (accountType)
            {
                case AccountType.Nfa:
                case AccountType.All:
                    return AccountArrangementType.Nfa;

                case AccountType.MarginFx:
                    return AccountArrangementType.MarginFx;

                default:
                    return accountType.HandleUnknownEnumValue(AccountArrangementType.Nfa, nameof(CreateAccountPromiseBase<TSection>));
            }
        }

        /// <summary>
        /// Removes all five handlers, including the readiness ones already dropped in
        /// TryCreateAccount, then disposes the operation and the token registration before the base
        /// cleanup.
        /// </summary>
        protected override void Cleanup()
        {
            Unsubscribe();
            GetParametersAndExecuteOperation.Dispose();
            _cancellationTokenRegistration.Dispose();
            base.Cleanup();
        }
    }
}
