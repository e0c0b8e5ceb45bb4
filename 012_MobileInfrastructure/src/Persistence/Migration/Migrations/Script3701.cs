using Core.Mapper;

namespace Mobile.Infrastructure.Persistence.Migration.Migrations;

/// <summary>
/// Targets are shown on every chart (option bit 64), as they are by default now.
/// </summary>
public class Script3701
{
    public static void UpdateTargetsOptionToBeOnByDefault(IStorageCollection storageCollection)
    {
        MigrationStorageHelper.TurnOnChartOptions(storageCollection, 64);
    }
}
