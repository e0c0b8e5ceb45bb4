/*
 * Immutable pairing of a plant id with its plant status, both set once in the constructor.
 */
using Mobile.Domain.Copy.PlantStatuses;

namespace Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector;

public sealed class Plant
{
    public Plant(string plantId, PlantStatus plantStatus)
    {
        PlantId = plantId;
        PlantStatus = plantStatus;
    }

    public PlantStatus PlantStatus { get; }
    public string PlantId { get; }
}
