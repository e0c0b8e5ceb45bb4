using Core.Mapper;

namespace Mobile.Infrastructure.Persistence.Migration.Migrations;

/// <summary>
/// Indicator titles are shown on every chart (option bit 512).
/// </summary>
public class Script31105
{
    public static void TurnOnIndicatorTitles(IStorageCollection storageCollection)
    {
        MigrationStorageHelper.TurnOnChartOptions(storageCollection, 512);
    }
}
