using Core.Mapper;

namespace Mobile.Infrastructure.Persistence.Migration.Migrations;

/// <summary>
/// Chart settings get the lists later versions expect: a missing indicator list becomes empty, and
/// every indicator gets an instance id, so each one can be told apart.
/// </summary>
public class Script31003
{
    public static void UpdateChartSettingsServiceMemento(IStorageCollection storageCollection)
    {
        foreach (var settings in MigrationStorageHelper.ChartSettings(storageCollection))
        {
            if (settings.GetData("Indicators") is null)
            {
                settings.SetData("Indicators", new List<IObjectStorage>());
            }

            foreach (var indicator in MigrationStorageHelper.AsStorages(settings.GetData("Indicators")))
            {
                if (indicator.GetData("InstanceId") is not string { Length: > 0 })
                {
                    indicator.SetData("InstanceId", Guid.NewGuid().ToString());
                }
            }
        }
    }
}
