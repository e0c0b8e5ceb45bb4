/*
 * Sends CId requests to send a confirmation email over the main CId connection. Readiness comes
 * from the main connection status provider passed to the ReadyStatusWrapper base. Both methods
 * build a ProtoCIDSendConfirmationEmailReq, await a typed response, and return only its success
 * flag and error.
 */
using System.Threading.Tasks;
using Core.Container;
using Core.Protobuf.CId.Messages;
using Core.Tools.Cancellation;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Tasks;
using Mobile.Domain.Parameters;

namespace Mobile.Infrastructure.Account
{
    [Export(typeof(ISendEmailConfirmationRequestService))]
    public class SendEmailConfirmationRequestService : ReadyStatusWrapper, ISendEmailConfirmationRequestService
    {
        private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;
        private readonly IBuildConfiguration _buildConfiguration;
        private readonly ICIdCommunicator _cIdMainConnectionManager;

        public SendEmailConfirmationRequestService(ICIdCommunicator cIdMainConnectionManager,
            ICIdMainConnectionStatusProvider cIdMainConnectionStatusProvider,
            IBrokerConfigurationRepository brokerConfigurationRepository,
            IBuildConfiguration buildConfiguration)
            : base(cIdMainConnectionStatusProvider)
        {
            _cIdMainConnectionManager = cIdMainConnectionManager;
            _brokerConfigurationRepository = brokerConfigurationRepository;
            _buildConfiguration = buildConfiguration;
        }

        /// <summary>
        /// Names the broker of the current broker configuration and sets RedirectAppName to
        /// "Mobile". The response body itself is not read.
        /// </summary>
        public async Task<(bool Succeeded, Error? Error)> SendEmailConfirmationRequest(IPublicCancellationToken cancellationToken)
        {
            var protoCIdSendConfirmationEmailReq = new ProtoCIDSendConfirmationEmailReq
            {
                BrokerName = _brokerConfigurationRepository.CurrentBrokerConfiguration.ImmutableSimplifiedName,
                RedirectAppName = "Mobile"
            };
            // The cancellation token is passed straight to the communicator, and whatever it
            // reports on cancellation is returned as is.
            var requestResult = await _cIdMainConnectionManager.SendRequestAsTask<ProtoCIDSendConfirmationEmailRes>(protoCIdSendConfirmationEmailReq, cancellationToken);
            return (requestResult.Succeed, requestResult.Error);
        }

        /// <summary>
        /// Uses the build's original broker name instead of the current broker configuration. It
        /// leaves RedirectAppName unset.
        /// </summary>
        public async Task<(bool Succeeded, Error? Error)> SendEmailConfirmationRequestForApplicationBroker(IPublicCancellationToken cancellationToken)
        {
            var protoCIdSendConfirmationEmailReq = new ProtoCIDSendConfirmationEmailReq { BrokerName = _buildConfiguration.OriginalImmutableSimplifiedName };
            var requestResult = await _cIdMainConnectionManager.SendRequestAsTask<ProtoCIDSendConfirmationEmailRes>(protoCIdSendConfirmationEmailReq, cancellationToken);
            return (requestResult.Succeed, requestResult.Error);
        }
    }
}
