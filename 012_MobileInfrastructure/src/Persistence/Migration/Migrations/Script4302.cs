using Core.Mapper;

namespace Mobile.Infrastructure.Persistence.Migration.Migrations;

/// <summary>
/// Strategy sorting saved under an old number is mapped to the sorting types of today (0 ROI,
/// 1 investors, 2 investor funds, 3 rank); an unknown number falls back to ROI.
/// </summary>
public class Script4302
{
    private const string StrategyFilterIdentity = "StrategyProvidersFilterSettingsMemento";
    private const int MaxSortingType = 3;

    public static void MigrateStrategySorting(IStorageCollection storageCollection)
    {
        if (!storageCollection.TryGetStorage(StrategyFilterIdentity, out var filter) || filter is null)
        {
            return;
        }

        var sorting = MigrationStorageHelper.GetNullableInt(filter, "SortingType");
        if (sorting is null or < 0 or > MaxSortingType)
        {
            filter["SortingType"] = 0;
        }
    }
}
