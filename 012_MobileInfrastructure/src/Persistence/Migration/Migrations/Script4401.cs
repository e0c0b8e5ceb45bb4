using Core.Mapper;

namespace Mobile.Infrastructure.Persistence.Migration.Migrations;

/// <summary>
/// Price alerts are shown on every chart (option bit 1024).
/// </summary>
public class Script4401
{
    public static void TurnOnPriceAlerts(IStorageCollection storageCollection)
    {
        MigrationStorageHelper.TurnOnChartOptions(storageCollection, 1024);
    }
}
