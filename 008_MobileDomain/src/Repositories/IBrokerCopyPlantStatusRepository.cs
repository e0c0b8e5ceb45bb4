/*
 * Ready-status provider that returns a copy plant's status by plant id.
 */
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Copy.PlantStatuses;

namespace Mobile.Domain.Repositories
{
    public interface IBrokerCopyPlantStatusRepository : IReadyStatusProvider
    {
        PlantStatus GetPlantStatus(string plantId);
    }
}
