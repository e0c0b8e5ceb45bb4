using Core.Mapper;

namespace Mobile.Infrastructure.Persistence.Migration.Migrations;

/// <summary>
/// The single chart settings become the settings of the Ctid that was logged in last; the old
/// memento is removed. Without a known Ctid nothing changes.
/// </summary>
public class Script31109
{
    public static void MigrateChartParametersToPerCtidParameters(IStorageCollection storageCollection)
    {
        if (!storageCollection.TryGetStorage(MigrationStorageHelper.ChartSettingsIdentity, out var settings) || settings is null)
        {
            return;
        }

        var ctid = LastCtid.Read(storageCollection);
        if (ctid is null)
        {
            return;
        }

        if (!storageCollection.TryGetStorage(MigrationStorageHelper.ChartSettingsPerCtidIdentity, out var perCtid) || perCtid is null)
        {
            perCtid = new DynamicVariantType();
            storageCollection[MigrationStorageHelper.ChartSettingsPerCtidIdentity] = perCtid;
        }

        if (perCtid["Items"] is not Dictionary<long, IObjectStorage> items)
        {
            items = new Dictionary<long, IObjectStorage>();
            perCtid["Items"] = items;
        }

        items.TryAdd(ctid.Value, settings);
        storageCollection.Remove(MigrationStorageHelper.ChartSettingsIdentity);
    }
}
