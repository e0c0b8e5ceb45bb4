using Core.Mapper;

namespace Mobile.Infrastructure.Persistence.Migration.Migrations;

/// <summary>
/// Every Fibonacci retracement level gets an id, its position in the list, both in the drawings and
/// in the saved default levels.
/// </summary>
public class Script31002
{
    public static void AddLevelIdsForFibonacciRetracement(IStorageCollection storageCollection)
    {
        foreach (var drawing in MigrationStorageHelper.DrawingsOfType(storageCollection, "FibonacciRetracement"))
        {
            AddIds(drawing);
        }

        if (storageCollection.TryGetStorage("FibonacciLevelCollectionMemento", out var defaults) && defaults is not null)
        {
            AddIds(defaults);
        }
    }

    private static void AddIds(IObjectStorage owner)
    {
        var id = 0;
        foreach (var level in MigrationStorageHelper.AsStorages(owner.GetData("Levels")))
        {
            if (level.GetData("Id") is null)
            {
                level.SetData("Id", id);
            }

            id++;
        }
    }
}
