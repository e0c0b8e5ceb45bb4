/*
 * Gives every stored Fibonacci level without a dash or width the values of its drawing. Level
 * collections stored under each default identity get a solid line with width 1.
 */
using Core.Mapper;

namespace Mobile.Infrastructure.Persistence.Migration.Migrations;

/// <summary>
/// Fibonacci levels saved without their own line take the line of their drawing (dash and width),
/// a solid line one pixel wide for the saved default levels.
/// </summary>
public class Script4603
{
    /// <summary>
    /// Storage identities of the saved default level collections for each Fibonacci tool.
    /// </summary>
    private static readonly string[] LevelDefaults =
    [
        "FibonacciLevelCollectionMemento", "FibonacciExpansionLevelCollectionMemento", "FibonacciArcLevelCollectionMemento",
        "FibonacciFanLevelCollectionMemento", "FibonacciTimezonesLevelCollectionMemento"
    ];

    public static void SetFibonacciLevelsLineParameters(IStorageCollection storageCollection)
    {
        foreach (var drawing in MigrationStorageHelper.DrawingsOfType(storageCollection, "Fibonacci"))
        {
            // A drawing without a dash or width counts as dash 0 and width 1, so its levels get
            // those values.
            SetLine(drawing, MigrationStorageHelper.GetNullableInt(drawing, "LineDash") ?? 0, MigrationStorageHelper.GetNullableInt(drawing, "LineWidth") ?? 1);
        }

        foreach (var identity in LevelDefaults)
        {
            // Identities missing from the collection, or stored as null, are skipped.
            if (storageCollection.TryGetStorage(identity, out var defaults) && defaults is not null)
            {
                SetLine(defaults, 0, 1);
            }
        }
    }

    /// <summary>
    /// Only fills missing values: a level that already has a dash or width keeps it, so running
    /// this twice changes nothing more.
    /// </summary>
    private static void SetLine(IObjectStorage owner, int lineDash, int lineWidth)
    {
        foreach (var level in MigrationStorageHelper.AsStorages(owner.GetData("Levels")))
        {
            if (level.GetData("LineDash") is null)
            {
                level.SetData("LineDash", lineDash);
            }

            if (level.GetData("LineWidth") is null)
            {
                level.SetData("LineWidth", lineWidth);
            }
        }
    }
}
