using System.Collections;
using Core.Mapper;
using Core.Tools.System;
using Mobile.AlgoModel.Metadata;

namespace Mobile.Infrastructure.Persistence.Migration.Migrations;

/// <summary>
/// Reading and changing stored mementoes as the scripts find them: a memento is an IObjectStorage,
/// a list is a list of storages, a per-Ctid memento keeps its storages in an "Items" dictionary.
/// Every reader gives nothing for a missing or differently shaped value, so a script passes over
/// data it does not know.
/// </summary>
internal static class MigrationStorageHelper
{
    internal const string ChartSettingsIdentity = "ChartSettingsServiceMemento";
    internal const string ChartSettingsPerCtidIdentity = "ChartSettingsServicePerCtidMemento";
    internal const string AllDrawingsIdentity = "AllDrawingsMemento";
    internal const string OptionsKey = "Options";

    /// <summary>
    /// The storages of a stored list (an absent value or a non-list gives none).
    /// </summary>
    public static IEnumerable<IObjectStorage> AsStorages(object value) =>
        value is IEnumerable items and not string and not IObjectStorage
            ? items.OfType<IObjectStorage>().ToList()
            : [];

    /// <summary>
    /// The storages kept per Ctid in the "Items" dictionary of a per-Ctid memento.
    /// </summary>
    public static IEnumerable<IObjectStorage> PerCtidItems(IObjectStorage perCtidMemento) =>
        perCtidMemento?.GetData("Items") is IDictionary items
            ? items.Values.OfType<IObjectStorage>().ToList()
            : [];

    public static IEnumerable<IObjectStorage> PerCtidItems(IStorageCollection storageCollection, string identity) =>
        storageCollection.TryGetStorage(identity, out var storage) ? PerCtidItems(storage) : [];

    /// <summary>
    /// The chart settings of the old single memento and of every Ctid.
    /// </summary>
    public static IEnumerable<IObjectStorage> ChartSettings(IStorageCollection storageCollection)
    {
        var result = new List<IObjectStorage>();
        if (storageCollection.TryGetStorage(ChartSettingsIdentity, out var single) && single is not null)
        {
            result.Add(single);
        }

        result.AddRange(PerCtidItems(storageCollection, ChartSettingsPerCtidIdentity));
        return result;
    }

    public static IEnumerable<IObjectStorage> Indicators(IStorageCollection storageCollection) =>
        ChartSettings(storageCollection).SelectMany(settings => AsStorages(settings.GetData("Indicators"))).ToList();

    public static IEnumerable<IObjectStorage> Drawings(IStorageCollection storageCollection) =>
        storageCollection.TryGetStorage(AllDrawingsIdentity, out var drawings) ? AsStorages(drawings?.GetData("Drawings")) : [];

    public static int? GetNullableInt(IObjectStorage storage, string name) =>
        storage.GetData(name) switch
        {
            int i => i,
            long l => checked((int)l),
            decimal d => (int)d,
            double d => (int)d,
            _ => null
        };

    /// <summary>
    /// Turns the given option bits on in every chart's settings (1 ask, 2 bid, 4 grid, 8 period
    /// separators, 16 volume, 64 targets, 128 positions, 256 orders, 512 indicator titles, 1024
    /// price alerts); the other bits stay as they are.
    /// </summary>
    public static void TurnOnChartOptions(IStorageCollection storageCollection, int optionBits)
    {
        foreach (var settings in ChartSettings(storageCollection))
        {
            settings.SetData(OptionsKey, (GetNullableInt(settings, OptionsKey) ?? 0) | optionBits);
        }
    }

    /// <summary>
    /// The metadata of a stored indicator, found by the TypeId it was saved with.
    /// </summary>
    public static IndicatorMetadata FindMetadata(IObjectStorage indicator) =>
        indicator.GetData("TypeId") is string typeId
            ? StaticIndicatorMetadata.Metadatas.FirstOrDefault(m => string.Equals(m.TypeGuid.ToString(), typeId, StringComparison.OrdinalIgnoreCase))
            : null;

    /// <summary>
    /// One line style per metadata line, in metadata order: a saved style of the same Type is kept,
    /// a missing one is made from the metadata's colour and plot type, and styles the metadata no
    /// longer names are dropped.
    /// </summary>
    public static void RefreshLineStyles(IObjectStorage indicator, IndicatorMetadata metadata)
    {
        var stored = AsStorages(indicator.GetData("LineStyles")).ToList();
        var result = new List<IObjectStorage>();
        foreach (var line in metadata.Lines)
        {
            var existing = stored.FirstOrDefault(s => s.GetData("Type") as string == line.Type);
            result.Add(existing ?? new DynamicVariantType
            {
                ["Type"] = line.Type,
                ["PlotType"] = (int)line.PlotType,
                ["Color"] = ToColorStorage(line.Argb)
            });
        }

        indicator.SetData("LineStyles", result);
    }

    public static DynamicVariantType ToColorStorage(Argb argb) => new()
    {
        ["Alpha"] = (int)argb.A,
        ["Red"] = (int)argb.R,
        ["Green"] = (int)argb.G,
        ["Blue"] = (int)argb.B
    };

    /// <summary>
    /// Drawings whose stored Type (e.g. "FibonacciRetracementSettings") starts with the prefix.
    /// </summary>
    public static IEnumerable<IObjectStorage> DrawingsOfType(IStorageCollection storageCollection, string typePrefix) =>
        Drawings(storageCollection)
            .Where(d => d.GetData("Type") is string type && type.StartsWith(typePrefix, StringComparison.Ordinal))
            .ToList();

    /// <summary>
    /// Deletes a folder under the application's cache or settings folder, with everything in it;
    /// a missing folder is fine.
    /// </summary>
    public static void DeleteFolder(string folderPath)
    {
        if (Directory.Exists(folderPath))
        {
            Directory.Delete(folderPath, true);
        }
    }
}
