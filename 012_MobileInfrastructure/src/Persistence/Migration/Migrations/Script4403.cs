using Core.Mapper;

namespace Mobile.Infrastructure.Persistence.Migration.Migrations;

/// <summary>
/// The copy filter's ROI period defaults to a month (1) when none or an unknown one was saved.
/// </summary>
public class Script4403
{
    private const string StrategyFilterIdentity = "StrategyProvidersFilterSettingsMemento";
    private const int MonthlyRoiPeriod = 1;

    public static void UpdateDefaultRoiPeriodForCopyFilter(IStorageCollection storageCollection)
    {
        if (!storageCollection.TryGetStorage(StrategyFilterIdentity, out var filter) || filter is null)
        {
            return;
        }

        if (MigrationStorageHelper.GetNullableInt(filter, "RoiPeriod") is null or < 0)
        {
            filter["RoiPeriod"] = MonthlyRoiPeriod;
        }
    }
}
