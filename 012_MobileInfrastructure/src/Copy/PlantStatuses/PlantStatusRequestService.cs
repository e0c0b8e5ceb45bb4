/*
 * Queries the server for the status of one or more plants and exposes readiness based on the copy
 * request availability reader. IsReady is recomputed in the constructor and on each StatusChanged
 * event. GetPlantStatusAsync is a single-id wrapper around GetPlantStatusesAsync. That method
 * removes repeated request ids, sends one list request, removes repeated replies by plant id and
 * maps each status to the domain type. Both methods throw if called while not ready.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core.Container;
using Core.Protobuf.JavaMirror.Messages;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Copy;
using Mobile.Domain.Copy.PlantStatuses;
using Mobile.Domain.Extensions;
using Mobile.Infrastructure.Server.Extensions;

namespace Mobile.Infrastructure.Copy.PlantStatuses
{
    [Export(typeof(IPlantStatusRequestService))]
    public class PlantStatusRequestService : ReadyStatusProviderBase, IPlantStatusRequestService
    {
        private readonly ICopyAvailableRequestsStatusReader _availableRequestsStatusReader;
        private readonly ICIdCommunicator _cIdCommunicator;
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger("PlantStatusRequestService");

        public PlantStatusRequestService(ICIdCommunicator cIdCommunicator, ICopyAvailableRequestsStatusReader availableRequestsStatusReader)
        {
            _cIdCommunicator = cIdCommunicator;
            _availableRequestsStatusReader = availableRequestsStatusReader;
            _availableRequestsStatusReader.StatusChanged += UpdateIsReady;
            UpdateIsReady();
        }

        public async Task<PlantStatus?> GetPlantStatusAsync(string plantId,IPublicCancellationToken cancellationToken)
        {
            ThreadAssert.IsMain();

            this.ThrowInvalidOperationExceptionIfNotReady(nameof(PlantStatusRequestService));

            var plantStatuses = await GetPlantStatusesAsync(cancellationToken, plantId);

            // Null covers both a failed request and a reply that lacks this plant.
            if (plantStatuses == null || !plantStatuses.ContainsKey(plantId))
            {
                return null;
            }

            return plantStatuses[plantId];
        }

        public async Task<Dictionary<string, PlantStatus>?> GetPlantStatusesAsync(IPublicCancellationToken cancellationToken, params string[] plantIds)
        {
            ThreadAssert.IsMain();

            this.ThrowInvalidOperationExceptionIfNotReady(nameof(PlantStatusRequestService));

            var request = new ProtoJMPlantStatusListReq();

            // Repeated ids are sent once; an empty params array still sends a request with no ids.
            var distinctPlantIds = plantIds.Distinct().ToList();

            request.PlantId.AddRange(distinctPlantIds);

            var response = await _cIdCommunicator.SendRequestAsTask<ProtoJMPlantStatusListRes>(request, cancellationToken);
            if (!response.Succeed)
            {
                return null;
            }

            var plantStatuses = response.Response.PlantStatus;
            var distinctPlantStatuses = plantStatuses.DistinctByObsolete(status => status.PlantId).ToList();

            // Duplicates are removed before ToDictionary, which would otherwise throw on a
            // repeated key; the warning lists every id as it was received.
            if(plantStatuses.Count != distinctPlantStatuses.Count)
            {
                _logger.Warn($"Duplicated plantIds in response. '{string.Join(", ", plantStatuses.Select(status => status.PlantId))}'");
            }

            return distinctPlantStatuses.ToDictionary(plantStatuses => plantStatuses.PlantId, plantStatuses => plantStatuses.PlantStatus.ToDomain());
        }

        private void UpdateIsReady()
        {
            // Both the normal and the slower-than-usual states count as ready; any other status
            // makes the request methods throw.
            IsReady = _availableRequestsStatusReader.Status == AvailableStatus.ProviderIsAvailable || _availableRequestsStatusReader.Status == AvailableStatus.PerformingSlowerThanUsual;
        }

        public void Dispose()
        {
            _availableRequestsStatusReader.StatusChanged -= UpdateIsReady;
        }
    }
}
