/*
 * Requests a one-time token for the broker's web pages over the CId connection and wraps the
 * outcome in a GetTokenResult. The request is first filled by the broker-id and client-id
 * initialization services and then sent through the communicator. On success the result carries
 * the token from the response; on failure it carries an error. Readiness comes from the
 * communicator through the ReadyStatusWrapper base, and ElronexBrowserService checks it before
 * asking for a token.
 */
using System.Threading.Tasks;
using Core.Container;
using Core.Protobuf.CId.Messages;
using Core.Tools.Cancellation;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Tasks;
using Mobile.Domain.Trading;
using Mobile.Infrastructure.Connection;
using Mobile.Infrastructure.Server.Connection.CId.Authentication.Protobuf;
using Mobile.Infrastructure.Server.Extensions;

namespace Mobile.Infrastructure.CId.ELRONEX
{
    [Export(typeof(IElronexOneTimeTokenService))]
    public sealed class ElronexOneTimeTokenService : ReadyStatusWrapper, IElronexOneTimeTokenService
    {
        private readonly ICIdCommunicator _cIdCommunicator;
        private readonly IElronexRequestWithBrokerIdInitializationService _elronexRequestWithBrokerIdInitializationService;
        private readonly IElronexRequestWithClientIdInitializationService _elronexRequestWithClientIdInitializationService;

        public ElronexOneTimeTokenService(ICIdCommunicator cIdCommunicator, IElronexRequestWithBrokerIdInitializationService elronexRequestWithBrokerIdInitializationService, IElronexRequestWithClientIdInitializationService elronexRequestWithClientIdInitializationService)
            : base(cIdCommunicator)
        {
            _cIdCommunicator = cIdCommunicator;
            _elronexRequestWithBrokerIdInitializationService = elronexRequestWithBrokerIdInitializationService;
            _elronexRequestWithClientIdInitializationService = elronexRequestWithClientIdInitializationService;
        }

        public async Task<GetTokenResult> RequestToken(IPublicCancellationToken cancellationToken)
        {
            var request = new ProtoCHElronexGetOneTimeTokenReq();
            _elronexRequestWithBrokerIdInitializationService.Initialize(request);
            _elronexRequestWithClientIdInitializationService.Initialize(request);

            RequestResult<ProtoCHElronexGetOneTimeTokenRes> response =
                await _cIdCommunicator.SendRequestAsTask<ProtoCHElronexGetOneTimeTokenRes>(request, cancellationToken);

            if (response.Succeed)
            {
                // A successful result has no error and takes its token from the response.
                return new GetTokenResult(true, null, response.Response.OneTimeToken);
            }

            Error? error = GetSpecifiedError(response.Error);

            return new GetTokenResult(false, error, null);
        }

        /// <summary>
        /// A broker-offline code is replaced by UnknownError, which ElronexBrowserService shows as
        /// a technical error; every other error, including null, passes through unchanged.
        /// </summary>
        private static Error? GetSpecifiedError(Error? error)
        {
            if (error?.ErrorCode.TranslateToDomain() == ErrorCode.BROKER_OFFLINE)
            {
                return new UnknownError();
            }

            return error;
        }
    }
}
