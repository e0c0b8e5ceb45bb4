using Core.Mapper;

namespace Mobile.Infrastructure.Persistence.Migration.Migrations;

/// <summary>
/// The cached deal history is dropped: its format changed, and the history loads from the server
/// again.
/// </summary>
public class Script5004
{
    public static void DropCachedDealHistory(IStorageCollection storageCollection)
    {
        storageCollection.RemoveBinaryIfExists("DealHistoryCache");
        if (storageCollection.Contains("DealHistoryCacheMemento"))
        {
            storageCollection.Remove("DealHistoryCacheMemento");
        }
    }
}
