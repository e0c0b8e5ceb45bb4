/*
 * Runs a single account-creation request at a time and turns its outcome into events.
 * CreateAccount raises Started, cancels any earlier request, and starts a new request through the
 * service with a fresh cancellation token. Replies arrive through promise callbacks. A failure
 * raises Failed with a mapped reason, and a complete success raises Succeeded. Cancel and Dispose
 * both act on the token source stored in the shared field.
 */
using System;
using System.Threading;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Mobile.Domain.Account;
using Mobile.Domain.Account.Params;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Connection.Promises;
using Mobile.Domain.Promises;

namespace Mobile.Infrastructure.Server.CreateAccount
{
    public abstract partial class CreateTraderAccountController : ReadyStatusWrapper, ICreateAccountController
    {
        /// <summary>
        /// This is the only server error code with its own reason. Every other code, and a missing
        /// error, maps to CreateAccountError.Common.
        /// </summary>
        private const string InvalidCurrencyErrorCode = "CH_DEPOSIT_CURRENCY_INVALID";
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(CreateTraderAccountController));
        private readonly ICreateTraderAccountService _createTraderAccountService;
        /// <summary>
        /// This field is replaced on each request, so Cancel affects only the latest one. It stays
        /// null until the first CreateAccount call.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;

        public event Action Started;

        public event Action<CreateAccountError> Failed;

        public event Action<AccountCreatedArgs> Succeeded;

        public void Cancel()
        {
            _cancellationTokenSource?.Cancel();
        }

        /// <summary>
        /// Started is raised before the previous token source is cancelled and disposed. Calling
        /// this twice therefore cancels the first request and raises Started twice.
        /// </summary>
        protected void CreateAccount(CreateAccountParameters createAccountParameters, AccountCreationReason reason)
        {
            Started.Raise();

            CancelAndDisposeCancellationTokenSource();
            _cancellationTokenSource = new CancellationTokenSource();

            _createTraderAccountService.CreateAccount(createAccountParameters, _cancellationTokenSource.Token)
                .OnSuccess(result => OnAccountCreated(result, reason))
                .OnFailure(OnFailedToCreateAccount);
        }

        /// <summary>
        /// For example, an error code of "CH_DEPOSIT_CURRENCY_INVALID" gives
        /// InsufficientBrokerFunds, while a null Error gives a null code and therefore Common.
        /// </summary>
        private void OnFailedToCreateAccount(CreateTraderAccountPromiseResult result)
        {
            var errorCode = result.Error?.ErrorCode;
            _logger.Info($"Failed to create account. errorcode: {errorCode}");

            var failedReason = errorCode == InvalidCurrencyErrorCode ? CreateAccountError.InsufficientBrokerFunds : CreateAccountError.Common;
            Failed.Raise(failedReason);
        }

        /// <summary>
        /// Succeeded is raised only when both the account and the auth token are present. Otherwise
        /// the missing values are logged and neither Succeeded nor Failed is raised.
        /// </summary>
        private void OnAccountCreated(CreateTraderAccountPromiseResult result, AccountCreationReason reason)
        {
            var account = result.ICIdTraderAccount;

            if (account != null && result.AuthToken != null)
            {
                Succeeded.Raise(new AccountCreatedArgs(account, reason));
                return;
            }

            _logger.Info($"account is null: {account == null}");
            _logger.Info($"authToken is null: {result.AuthToken == null}");
            _logger.DevError($"Not expected null");
        }

        private void CancelAndDisposeCancellationTokenSource()
        {
            _cancellationTokenSource?.CancelAndDispose();
        }

        /// <summary>
        /// Any pending request is cancelled before the base class releases its own resources.
        /// </summary>
        public override void Dispose()
        {
            CancelAndDisposeCancellationTokenSource();

            base.Dispose();
        }
    }
}
