/*
 * Rewrites LineDash and MagnetType values stored as names into numbers, on every drawing and on
 * each of its levels.
 */
using Core.Mapper;

namespace Mobile.Infrastructure.Persistence.Migration.Migrations;

/// <summary>
/// Drawing enums saved by name ("Dash", "Strong") are saved by number, the way they are read now.
/// </summary>
public class Script5003
{
    /// <summary>
    /// Name-to-number tables for each key; a name missing here is left as it is.
    /// </summary>
    private static readonly Dictionary<string, Dictionary<string, int>> EnumsByKey = new()
    {
        ["LineDash"] = new() { ["Solid"] = 0, ["Dash"] = 1, ["Dot"] = 2, ["DashDot"] = 3 },
        ["MagnetType"] = new() { ["None"] = 0, ["Weak"] = 1, ["Strong"] = 2 }
    };

    public static void MigrateDrawingsEnums(IStorageCollection storageCollection)
    {
        foreach (var drawing in MigrationStorageHelper.Drawings(storageCollection))
        {
            Convert(drawing);
            foreach (var level in MigrationStorageHelper.AsStorages(drawing.GetData("Levels")))
            {
                Convert(level);
            }
        }
    }

    private static void Convert(IObjectStorage storage)
    {
        foreach (var (key, values) in EnumsByKey)
        {
            // Only string values with a known name change. Example: LineDash "Dash" becomes 1,
            // while a stored number or an unknown name stays the same.
            if (storage.GetData(key) is string name && values.TryGetValue(name, out var number))
            {
                storage.SetData(key, number);
            }
        }
    }
}
