/*
 * Sends a create-trader-account request over the main connection and converts the reply into a
 * CreateTraderAccountPromiseResult. Each subclass supplies the request through CreateRequest, and
 * this class handles the sending, the cancellation token and the conversion of both outcomes. A
 * successful reply is translated into a domain account paired with its auth token. A failure keeps
 * only the error.
 */
using Core.Protobuf.CId.Messages;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.Account;
using Mobile.Domain.Account.Params;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Promises;
using Mobile.Domain.Promises;
using Mobile.Infrastructure.Server.Translators;
using System.Threading;

namespace Mobile.Infrastructure.Server.CreateAccount
{
    public abstract class CreateTraderAccountService : ReadyStatusWrapper, ICreateTraderAccountService
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(CreateTraderAccountService));
        private readonly ICIdCommunicator _cIdMainConnectionManager;
        private readonly ICIdTraderAccountTranslator _traderAccountTranslator;
        
        /// <summary>
        /// The communicator is also passed to ReadyStatusWrapper, so the ready status of this
        /// service follows the communicator's.
        /// </summary>
        protected CreateTraderAccountService(ICIdCommunicator cIdMainConnectionManager, ICIdTraderAccountTranslator traderAccountTranslator) : base(cIdMainConnectionManager)
        {
            _cIdMainConnectionManager = cIdMainConnectionManager;
            _traderAccountTranslator = traderAccountTranslator;
        }

        /// <summary>
        /// The request is built right away on the calling thread. Any exception from CreateRequest,
        /// such as a failed cast or a checked overflow, is therefore thrown here and not through
        /// the promise.
        /// </summary>
        public IPromise<CreateTraderAccountPromiseResult> CreateAccount(CreateAccountParameters createAccountParameters, CancellationToken cancellationToken)
        {
            var createAccountRequest = CreateRequest(createAccountParameters);

            return _cIdMainConnectionManager.SendRequestAsPromise(createAccountRequest, cancellationToken)
                .ConvertResult<PromiseResultWithResponse, CreateTraderAccountPromiseResult>(ConvertToSuccess, ConvertToFail);
        }

        protected abstract ProtoCIDCreateTraderAccountReq CreateRequest(CreateAccountParameters accountParameters);

        /// <summary>
        /// The response is cast to ProtoCIDCreateTraderAccountRes, and its CtidTraderAccount goes
        /// through the translator to become the domain account.
        /// </summary>
        private CreateTraderAccountPromiseResult ConvertToSuccess(IResultWithResponse result)
        {
            var message = (ProtoCIDCreateTraderAccountRes)result.Response;
            var account = _traderAccountTranslator.ToDomain(message.CtidTraderAccount);
            return CreateTraderAccountPromiseResult.SuccessResult(message.AuthToken, account);
        }

        private CreateTraderAccountPromiseResult ConvertToFail(PromiseResultWithResponse result)
        {
            // The runtime type name is logged, so the log shows whether the demo or the live
            // subclass failed.
            _logger.Info(GetType().Name + ".ConvertToFail");
            return CreateTraderAccountPromiseResult.Fail(result.Error);
        }
    }
}
