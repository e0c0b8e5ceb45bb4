/*
 * Readiness-reporting service that gets a single nullable plant status by id, or several statuses
 * as a plant-id map.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Mobile.Domain.Application.Ready;

namespace Mobile.Domain.Copy.PlantStatuses
{
    public interface IPlantStatusRequestService : IReadyStatusProvider
    {
        Task<PlantStatus?> GetPlantStatusAsync(string plantId, IPublicCancellationToken cancellationToken);

        /// <summary>
        /// The cancellation token comes first because C# requires the params array of plant ids to
        /// be the last parameter.
        /// </summary>
        Task<Dictionary<string, PlantStatus>> GetPlantStatusesAsync(IPublicCancellationToken cancellationToken, params string[] plantIds);
    }
}
