/*
 * Gets a one-time auth token from the CId server. The URL services place this token in their query
 * strings.
 */
using System.Threading.Tasks;
using Core.Container;
using Core.Protobuf.CId.Messages;
using Core.Tools.Cancellation;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Tasks;
using Mobile.Domain.Extensions;

namespace Mobile.Infrastructure.CId
{
    [Export(typeof(IRequestOneTimeAuthTokenService))]
    public class RequestOneTimeAuthTokenService : IRequestOneTimeAuthTokenService
    {
        private readonly ICIdCommunicator _cIdCommunicator;

        public RequestOneTimeAuthTokenService(ICIdCommunicator cIdCommunicator)
        {
            _cIdCommunicator = cIdCommunicator;
        }

        /// <summary>
        /// Waits for the communicator to be ready, then sends the token request. Returns the token
        /// on success and null on failure, and callers turn a null into a NotReady result.
        /// </summary>
        public async Task<string> RequestToken(IPublicCancellationToken cancellationToken)
        {
            await _cIdCommunicator.ReadyAsync(cancellationToken);

            RequestResult<ProtoCIDGetOneTimeAuthTokenRes> protoCIDGetOneTimeAuthTokenResRequestResult = await _cIdCommunicator.SendRequestAsTask<ProtoCIDGetOneTimeAuthTokenRes>(new ProtoCIDGetOneTimeAuthTokenReq(), cancellationToken);
            return protoCIDGetOneTimeAuthTokenResRequestResult.Succeed ? protoCIDGetOneTimeAuthTokenResRequestResult.Response.OneTimeAuthToken : null;
        }
    }
}
