using Core.Mapper;

namespace Mobile.Infrastructure.Persistence.Migration.Migrations;

/// <summary>
/// The old chart cache folder is removed; the charts load their bars from the server again.
/// </summary>
public class Script4402
{
    public static void RemoveCacheFolder(IStorageCollection storageCollection)
    {
        var settingsDirectory = CommonInfrastructureServices.ApplicationSettingsFolderPathService.GetSettingsDirectory();
        MigrationStorageHelper.DeleteFolder(Path.Combine(settingsDirectory, "Cache"));
        storageCollection.RemoveBinaryIfExists("CacheFileNameParametersProviderMemento");
    }
}
