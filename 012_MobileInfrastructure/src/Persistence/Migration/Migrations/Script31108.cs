using Core.Mapper;

namespace Mobile.Infrastructure.Persistence.Migration.Migrations;

/// <summary>
/// Recently used indicators get a timestamp: the migration time, earlier for the older entries, so
/// the saved order stays the newest first.
/// </summary>
public class Script31108
{
    private const string RecentlyUsedIdentity = "RecentlyUsedIndicatorsPerCtidMemento";

    public static void AddTimestampToRecentlyUsedIndicators(IStorageCollection storageCollection)
    {
        var now = DateTime.UtcNow;
        var owners = MigrationStorageHelper.PerCtidItems(storageCollection, RecentlyUsedIdentity).ToList();
        if (storageCollection.TryGetStorage("RecentlyUsedIndicatorsMemento", out var single) && single is not null)
        {
            owners.Add(single);
        }

        foreach (var owner in owners)
        {
            var position = 0;
            foreach (var indicator in MigrationStorageHelper.AsStorages(owner.GetData("IndicatorParams")))
            {
                if (indicator.GetData("Timestamp") is null)
                {
                    indicator.SetData("Timestamp", now.AddSeconds(-position));
                }

                position++;
            }
        }
    }
}
