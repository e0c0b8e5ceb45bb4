/*
 * Deletes the three listed folders under the application settings directory.
 */
using Core.Mapper;

namespace Mobile.Infrastructure.Persistence.Migration.Migrations;

/// <summary>
/// Cache folders of older versions ("ChartCache", "SymbolsCache", "Images") are removed.
/// </summary>
public class Script4502
{
    private static readonly string[] OldCacheFolders = ["ChartCache", "SymbolsCache", "Images"];

    public static void RemoveOldCacheFolders(IStorageCollection storageCollection)
    {
        var settingsDirectory = CommonInfrastructureServices.ApplicationSettingsFolderPathService.GetSettingsDirectory();
        foreach (var folder in OldCacheFolders)
        {
            // Example: with settings directory D, this deletes D/ChartCache, then D/SymbolsCache,
            // then D/Images.
            MigrationStorageHelper.DeleteFolder(Path.Combine(settingsDirectory, folder));
        }
    }
}
