/*
 * Deletes a workspace on the server through the CId communicator and reports success as a bool.
 * Cancellation is checked before waiting for readiness, after it, and after the request, and each
 * check returns false. WorkspaceRemoved fires only when the delete response succeeded.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Core.Protobuf.DataStore;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.Chart.Workspaces;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Connection.Tasks;
using Mobile.Domain.Extensions;

namespace Mobile.Infrastructure.Chart.Workspace
{
    [Export(typeof(IRemoveChartWorkspaceService))]
    public class RemoveChartWorkspaceService : IRemoveChartWorkspaceService
    {
        private readonly ICIdCommunicator _cIdCommunicator;

        
        public RemoveChartWorkspaceService(ICIdCommunicator cIdCommunicator)
        {
            _cIdCommunicator = cIdCommunicator;
        }
        
        public async Task<bool> TryRemoveWorkspaceAsync(string workspaceId, IPublicCancellationToken cancellationToken)
        {
            if (cancellationToken.IsCanceled)
            {
                return false;
            }
            
            await _cIdCommunicator.ReadyAsync(cancellationToken);
            
            if (cancellationToken.IsCanceled)
            {
                return false;
            }
            
            var request = new ProtoUPSv1WorkspaceDeleteReq
            {
                Workspace = workspaceId
            };
            RequestResult<ProtoUPSv1WorkspaceDeleteRes> response = await _cIdCommunicator.SendRequestAsTask<ProtoUPSv1WorkspaceDeleteRes>(request, cancellationToken);
            // Cancellation after sending returns false even when the response reports success, and
            // in that case no event is raised.
            if (cancellationToken.IsCanceled)
            {
                return false;
            }

            if (response.Succeed)
            {
                // Subscribers receive the same id string that was sent in the request.
                WorkspaceRemoved.Raise(workspaceId);
                return true;
            }
            
            return false;
        }

        public event Action<string> WorkspaceRemoved;
    }
}
