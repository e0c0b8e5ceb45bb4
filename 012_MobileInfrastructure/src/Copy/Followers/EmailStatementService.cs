/*
 * Toggles whether a copy follower gets its own statement by email. It awaits the communicator's
 * ReadyAsync, then sends one change request keyed by the follower's Id, and awaits the typed
 * response.
 */
using System.Threading.Tasks;
using Core.Container;
using Core.Protobuf.JavaMirror.Messages;
using Core.Tools.Cancellation;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Extensions;
using Mobile.ViewModels.Apps.CopyApp.Copying.EmailStatements;

namespace Mobile.Infrastructure.Copy.Followers
{
    [Export(typeof(IEmailStatementService))]
    public class EmailStatementService : IEmailStatementService
    {
        private readonly ICIdCommunicator _cIdCommunicator;

        public EmailStatementService(ICIdCommunicator cIdCommunicator)
        {
            _cIdCommunicator = cIdCommunicator;
        }

        public async Task ChangeSendOwnStatement(IFollower follower, bool sendOwnStatement, IPublicCancellationToken cancellationToken)
        {
            await _cIdCommunicator.ReadyAsync(cancellationToken);

            var request = new ProtoJMChangeSendOwnStatementReq
            {
                StrategyFollowerId = follower.Id,
                SendOwnStatement = sendOwnStatement
            };

            // The returned response is not examined here; the task completes once it arrives.
            await _cIdCommunicator.SendRequestAsTask<ProtoJMChangeSendOwnStatementRes>(request, cancellationToken);
        }
    }
}
