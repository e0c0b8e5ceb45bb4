using Core.Mapper;

namespace Mobile.Infrastructure.Persistence.Migration.Migrations;

/// <summary>
/// Mementoes no version reads any more are deleted: the single-account and pre-Ctid forms that
/// the earlier scripts moved, and the old chart mementoes that Script5001 turned into chart files.
/// </summary>
public class Script5201
{
    private static readonly string[] OldIdentities =
    [
        "HubLoginMemento", "ChartSettingsServiceMemento", "LastLoggedInUserInformationMemento", "RecentlyUsedIndicatorsMemento",
        "MobileChartFramePeriodMemento", "AllDrawingsMemento", "FavoriteChartFramePeriodsMemento"
    ];

    public static void ClearOldMementoes(IStorageCollection storageCollection)
    {
        foreach (var identity in OldIdentities)
        {
            if (storageCollection.Contains(identity))
            {
                storageCollection.Remove(identity);
            }
        }
    }
}
