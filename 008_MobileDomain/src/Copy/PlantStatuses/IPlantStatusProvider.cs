/*
 * Gets one plant's status by id asynchronously; the result may be null.
 */
using System.Threading.Tasks;
using Core.Tools.Cancellation;

namespace Mobile.Domain.Copy.PlantStatuses
{
    public interface IPlantStatusProvider
    {
        Task<PlantStatus?> GetPlantStatusAsync(string plantId, IPublicCancellationToken cancellationToken);
    }
}
