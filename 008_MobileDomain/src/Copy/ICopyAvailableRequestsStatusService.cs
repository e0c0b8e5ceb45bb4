/*
 * Availability status that callers update by marking filtered strategies, followers and plant
 * statuses as loaded.
 */
namespace Mobile.Domain.Copy
{
    public interface ICopyAvailableRequestsStatusService : ICopyAvailableRequestsStatusReader
    {
        void SetFilteredStrategiesLoaded();
        void SetFollowersLoaded();
        void SetPlantStatusesLoaded();
    }
}
