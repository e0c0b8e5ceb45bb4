/*
 * Adds levels to stored Fibonacci retracement drawings that have none. Drawings that already have
 * any level are left as they are.
 */
using Core.Mapper;

namespace Mobile.Infrastructure.Persistence.Migration.Migrations;

/// <summary>
/// Fibonacci retracements saved without levels get the standard levels (0, 23.6, 38.2, 50, 61.8
/// and 100 percent), all shown, in the drawing's own colour and line.
/// </summary>
public class Script3202
{
    private static readonly decimal[] DefaultLevels = [0m, 23.6m, 38.2m, 50m, 61.8m, 100m];

    public static void AddLevelsForFibonacciRetracement(IStorageCollection storageCollection)
    {
        foreach (var drawing in MigrationStorageHelper.DrawingsOfType(storageCollection, "FibonacciRetracement"))
        {
            // A single stored level is enough to keep the drawing's own levels untouched.
            if (MigrationStorageHelper.AsStorages(drawing.GetData("Levels")).Any())
            {
                continue;
            }

            // Each level copies the drawing's dash and width, which default to 0 and 1, and its
            // stored colour as is. Example: a drawing with width 3 and no dash gets six levels
            // with dash 0 and width 3.
            drawing.SetData("Levels", DefaultLevels.Select(percentage => (IObjectStorage)new DynamicVariantType
            {
                ["IsDisplayed"] = true,
                ["Percentage"] = percentage,
                ["LineDash"] = MigrationStorageHelper.GetNullableInt(drawing, "LineDash") ?? 0,
                ["LineWidth"] = MigrationStorageHelper.GetNullableInt(drawing, "LineWidth") ?? 1,
                ["Color"] = drawing.GetData("Color")
            }).ToList());
        }
    }
}
