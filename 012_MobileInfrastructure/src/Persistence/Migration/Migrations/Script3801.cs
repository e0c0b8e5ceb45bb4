using Core.Mapper;

namespace Mobile.Infrastructure.Persistence.Migration.Migrations;

/// <summary>
/// Positions and orders are shown on every chart (option bits 128 and 256).
/// </summary>
public class Script3801
{
    public static void UpdatePositionsAndOrdersOptionToBeOnByDefault(IStorageCollection storageCollection)
    {
        MigrationStorageHelper.TurnOnChartOptions(storageCollection, 128 | 256);
    }
}
