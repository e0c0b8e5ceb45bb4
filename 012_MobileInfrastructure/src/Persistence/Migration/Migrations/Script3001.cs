/*
 * Brings the line styles of stored chart indicators into line with a fixed built-in table, as a
 * one-off migration over the "ChartSettingsServiceMemento" storage entry.
 * RefreshLineStylesForIndicators walks every stored indicator and looks up its "TypeId" in the
 * table from GetStoredIndicatorsMetadata. It hands each matched indicator's stored "LineStyles" to
 * RegenerateLineStyles, which builds a new list following the table's order. Styles already stored
 * under a known name are kept as they are, missing ones are created from the table's defaults, and
 * stored styles with names the table lacks are dropped. The updated list is written back onto the
 * same in-memory indicator object; indicators with no table entry are left unchanged.
 */
using Core.Mapper;
using Core.Tools.Extensions;
using Core.Tools.System;
using Mobile.Infrastructure.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Mobile.Infrastructure.Persistence.Migration.Migrations;

/// <summary>
/// Script to refresh line styles in indicators in ChartSettingsServiceMemento storage
/// </summary>
public class Script3001
{
    /// <summary>
    /// Do refresh
    /// </summary>
    /// <param name="storageCollection">storage collection</param>
    public static void RefreshLineStylesForIndicators(IStorageCollection storageCollection)
    {
        // If the storage has no "ChartSettingsServiceMemento" entry, the method returns without
        // doing anything, so running it on storage without chart settings is a no-op.
        if (storageCollection.TryGetStorage("ChartSettingsServiceMemento", out DynamicVariantType chartSettingsServiceMemento))
        {
            // Each element of the "Indicators" property is itself a DynamicVariantType, indexed by
            // key below; the elements are edited in place rather than replaced in the collection.
            var chartSettingsServiceMementoIndicators = chartSettingsServiceMemento.GetEnumerableProperty("Indicators");
            // Each indicator is handled on its own: one with an unknown TypeId is skipped without
            // affecting the others.
            foreach (var chartSettingsServiceMementoIndicator in chartSettingsServiceMementoIndicators)
            {
                // "TypeId" is read with a direct string cast, so every stored indicator is
                // expected to carry this key with a string value.
                string indicatorTypeId = (string)chartSettingsServiceMementoIndicator["TypeId"];
                // The table is matched ignoring case, so a stored TypeId in upper case still finds
                // its entry. SingleOrDefault throws if two table entries share a name, so every id
                // in GetStoredIndicatorsMetadata must stay distinct. The table is rebuilt by each
                // call, once per indicator in the loop.
                IndicatorStoredMetadata indicatorMetadata =
                    GetStoredIndicatorsMetadata().SingleOrDefault(m => m.Name.EqualsWithIgnoreCase(indicatorTypeId));
                // A null result means the indicator type is not in the table, and its stored line
                // styles are kept exactly as found.
                if (indicatorMetadata is not null)
                {
                    // The table's line styles decide which entries the new list holds and in what
                    // order; the stored "LineStyles" only supply the values for names that already
                    // exist.
                    var chartSettingsServiceMementoIndicatorLineStyles =
                        RegenerateLineStyles(indicatorMetadata.LineStyles, chartSettingsServiceMementoIndicator.GetEnumerableProperty("LineStyles"));
                    // This replaces the whole "LineStyles" property with a new list rather than
                    // editing the old one, so stored entries whose names the table lacks are gone
                    // afterwards. The method itself does not write the storage back.
                    chartSettingsServiceMementoIndicator["LineStyles"] = chartSettingsServiceMementoIndicatorLineStyles;
                }
            }
        }
    }

    /// <summary>
    /// Builds one output entry per table line style, in table order. For example, with table styles
    /// Up and Down and stored styles [Down (user colour), Extra], the result is [new Up from
    /// defaults, the stored Down object]; Extra is dropped. The returned list is always as long as
    /// the table's list for the indicator, whatever was stored.
    /// </summary>
    private static List<DynamicVariantType> RegenerateLineStyles(IEnumerable<LineStyleStoredMetadata> lineStyles,
        IEnumerable<DynamicVariantType> storedLineStyles)
    {
        // A new list is built rather than filtering the stored sequence, so the output order
        // follows the table and not the stored order.
        List<DynamicVariantType> result = new();
        // The stored styles are materialized once, because the lookup below scans them again for
        // every table line style.
        var storedLineStylesArray = storedLineStyles.ToArray();
        // Each table line style yields exactly one result entry, either the stored one or a
        // freshly built default.
        foreach (var lineStyle in lineStyles)
        {
            // Stored styles are matched by their "Type" key with ordinal, case-sensitive string
            // equality, unlike the case-insensitive TypeId lookup. Two stored styles with the same
            // Type make SingleOrDefault throw and stop the migration. A stored style without a
            // string "Type" fails the cast or never matches.
            var storedLineStyle = storedLineStylesArray.SingleOrDefault(s => (string)s["Type"] == lineStyle.Name);
            // A match is added as the same stored object, unchanged, so user-chosen colours and
            // plot types survive the migration.
            if (storedLineStyle is not null)
                result.Add(storedLineStyle);
            else
            {
                // The default colour is stored as four separate channel values taken from the
                // table's Argb value, keyed "Alpha", "Red", "Green" and "Blue". Every colour in
                // the table uses 255 for the first Argb.From argument, which feeds "Alpha".
                var color = new DynamicVariantType() {
                    { "Alpha", lineStyle.Argb.A },
                    { "Red", lineStyle.Argb.R },
                    { "Green", lineStyle.Argb.G },
                    { "Blue", lineStyle.Argb.B },
                };
                // A new style holds only the keys "Type", "PlotType" and "Color"; "Type" is set to
                // the table name so that a later run matches it at the lookup above.
                var newLineStyle = new DynamicVariantType() {
                    { "Type", lineStyle.Name },
                    { "PlotType", lineStyle.PlotType },
                    { "Color", color }
                };
                // Adding the default at the table's position keeps the order matching the table
                // even when styles are missing from the middle of the stored list.
                result.Add(newLineStyle);
            }
        }
        // The list is empty only if the table entry has no line styles; every entry in the current
        // table has at least one.
        return result;
    }

    /// <summary>
    /// The built-in table of known indicator types, each name paired with its ordered line styles.
    /// Each style gives a name, an Argb colour made with Argb.From and a plot type number. A new
    /// array is built on every call, so callers cannot alter the table seen by later lookups.
    /// </summary>
    private static IndicatorStoredMetadata[] GetStoredIndicatorsMetadata()
    {
        // Names here are compared with stored "TypeId" values ignoring case and must be unique, or
        // the SingleOrDefault lookup throws. Line style names within one entry are compared
        // exactly with stored "Type" values, so their spelling and case must match what stored
        // entries contain, for example "DI+" or "Senkou Span A".
        return new[] {
            new IndicatorStoredMetadata("6bf657a0-760e-4812-b1db-9173e512b8c0",
                new() {
                    new LineStyleStoredMetadata("Main", Argb.From(255, 0, 128, 0), 0),
                    new LineStyleStoredMetadata("Top", Argb.From(255, 255, 0, 0), 0),
                    new LineStyleStoredMetadata("Bottom", Argb.From(255, 0, 0, 255), 0)
                }),
            new IndicatorStoredMetadata("59366c08-e342-4657-b30c-79f48538b842",
                new() {
                    new LineStyleStoredMetadata("Result", Argb.From(255, 0, 128, 0), 0)
                }),
            new IndicatorStoredMetadata("bcc53904-e029-4028-ac6a-3b8809175faf",
                new() {
                    new LineStyleStoredMetadata("Main", Argb.From(255, 64, 224, 208), 0),
                }),
            new IndicatorStoredMetadata("ddaf45d2-b867-4f5c-97e3-5bf49c52f5c4",
                new() {
                    new LineStyleStoredMetadata("Up", Argb.From(255, 64, 224, 208), 0),
                    new LineStyleStoredMetadata("Down", Argb.From(255, 255, 0, 0), 0),
                }),
            new IndicatorStoredMetadata("a8c4c848-1d93-4eff-a3d9-c70b86b252cc",
                new() {
                    new LineStyleStoredMetadata("Main", Argb.From(255, 255, 165, 0), 0),
                }),
            new IndicatorStoredMetadata("63c30a25-3ce2-4221-a5e8-e94056ec9fe6",
                new() {
                    new LineStyleStoredMetadata("Up", Argb.From(255, 0, 128, 0), 1),
                    new LineStyleStoredMetadata("Down", Argb.From(255, 255, 0, 0), 1),
                }),
            new IndicatorStoredMetadata("73202c6a-a2d4-46de-b15d-88eec9fb971d",
                new() {
                    new LineStyleStoredMetadata("Up", Argb.From(255, 0, 128, 0), 1),
                    new LineStyleStoredMetadata("Down", Argb.From(255, 255, 0, 0), 1),
                }),
            new IndicatorStoredMetadata("9bcf39ad-b307-46a3-893d-2d7e272bf912",
                new() {
                    new LineStyleStoredMetadata("Main", Argb.From(255, 0, 128, 0), 0),
                    new LineStyleStoredMetadata("Top", Argb.From(255, 0, 128, 0), 0),
                    new LineStyleStoredMetadata("Bottom", Argb.From(255, 0, 128, 0), 0),
                }),
            new IndicatorStoredMetadata("9a00d75c-57fc-49ea-8cc9-d13d30812dad",
                new() {
                    new LineStyleStoredMetadata("Main", Argb.From(255, 0, 128, 0), 0),
                }),
            new IndicatorStoredMetadata("2969e7a4-bf6d-448a-bd2d-f6c87bdc6543",
                new() {
                    new LineStyleStoredMetadata("Main", Argb.From(255, 255, 165, 0), 0),
                }),
            new IndicatorStoredMetadata("6277b72b-4317-4d46-9c30-b375c7e43225",
                new() {
                    new LineStyleStoredMetadata("Main", Argb.From(255, 0, 128, 0), 0),
                }),
            new IndicatorStoredMetadata("cff169b4-2a2a-4fa0-a861-5bbcf1fe88cc",
                new() {
                    new LineStyleStoredMetadata("Main", Argb.From(255, 0, 128, 0), 0),
                }),
            new IndicatorStoredMetadata("684898ff-c42e-47ea-8760-84a037b72ea7",
                new() {
                    new LineStyleStoredMetadata("ADX", Argb.From(255, 64, 224, 208), 0),
                    new LineStyleStoredMetadata("DI+", Argb.From(255, 0, 128, 0), 0),
                    new LineStyleStoredMetadata("DI-", Argb.From(255, 255, 0, 0), 0),
                }),
            new IndicatorStoredMetadata("19841f6c-6101-4a2c-a493-5269c5c0a9d9",
                new() {
                    new LineStyleStoredMetadata("Top", Argb.From(255, 255, 0, 0), 0),
                    new LineStyleStoredMetadata("Middle", Argb.From(255, 0, 128, 0), 0),
                    new LineStyleStoredMetadata("Bottom", Argb.From(255, 0, 0, 255), 0),
                }),
            new IndicatorStoredMetadata("c51dc68e-9a87-4cfb-bf86-a9cf72e502cd",
                new() {
                    new LineStyleStoredMetadata("Main", Argb.From(255, 0, 128, 0), 0),
                }),
            new IndicatorStoredMetadata("d61e68f5-b062-44ad-bfdf-746249f7badc",
                new() {
                    new LineStyleStoredMetadata("Main", Argb.From(255, 64, 224, 208), 0),
                }),
            new IndicatorStoredMetadata("6ba25916-4f0c-497b-9019-2ed471dbfe6a",
                new() {
                    new LineStyleStoredMetadata("Low", Argb.From(255, 255, 165, 0), 0),
                    new LineStyleStoredMetadata("High", Argb.From(255, 0, 128, 0), 0),
                }),
            new IndicatorStoredMetadata("bff88f9f-1ca5-4dcb-85e7-5693689e7c6c",
                new() {
                    new LineStyleStoredMetadata("Main", Argb.From(255, 255, 165, 0), 0),
                }),
            new IndicatorStoredMetadata("8c2d9098-1b77-4c30-9df8-d2676aa35459",
                new() {
                    new LineStyleStoredMetadata("Main", Argb.From(255, 255, 165, 0), 0),
                }),
            new IndicatorStoredMetadata("73499676-344f-414e-8349-54d5a7bdc1b4",
                new() {
                    new LineStyleStoredMetadata("Tenkan Sen", Argb.From(255, 30, 144, 255), 0),
                    new LineStyleStoredMetadata("Kijun Sen", Argb.From(255, 220, 20, 60), 0),
                    new LineStyleStoredMetadata("Chikou Span", Argb.From(255, 0, 250, 154), 0),
                    new LineStyleStoredMetadata("Senkou Span A", Argb.From(255, 46, 139, 87), 0),
                    new LineStyleStoredMetadata("Senkou Span B", Argb.From(255, 255, 0, 0), 0),
                }),
            new IndicatorStoredMetadata("9fc1d190-8204-45e1-8285-b7425e9a2969",
                new() {
                    new LineStyleStoredMetadata("Intercept", Argb.From(255, 255, 165, 0), 0),
                }),
            new IndicatorStoredMetadata("d6aa090e-612f-46b6-9355-ff41d2972790",
                new() {
                    new LineStyleStoredMetadata("RSquared", Argb.From(255, 0, 128, 0), 0),
                }),
            new IndicatorStoredMetadata("0d5c74ad-bfd4-493c-86f1-2c46bc371dd8",
                new() {
                    new LineStyleStoredMetadata("Slope", Argb.From(255, 0, 128, 0), 0),
                }),
            new IndicatorStoredMetadata("66ea044e-f371-4597-8228-4c99c9841f1a",
                new() {
                    new LineStyleStoredMetadata("Histogram", Argb.From(255, 64, 224, 208), 1),
                    new LineStyleStoredMetadata("MACD", Argb.From(255, 0, 0, 255), 0),
                    new LineStyleStoredMetadata("Signal", Argb.From(255, 255, 0, 0), 0),
                }),
            new IndicatorStoredMetadata("9bcb857c-e03c-48a4-b22d-9919f9112b38",
                new() {
                    new LineStyleStoredMetadata("Main", Argb.From(255, 64, 224, 208), 1),
                    new LineStyleStoredMetadata("Signal", Argb.From(255, 255, 0, 0), 0),
                }),
            new IndicatorStoredMetadata("dbcd2437-c569-46d6-8c52-77c12a9da978",
                new() {
                    new LineStyleStoredMetadata("Main", Argb.From(255, 0, 128, 0), 0),
                }),
            new IndicatorStoredMetadata("b4a88821-1005-4f31-b17f-4c03097b10d9",
                new() {
                    new LineStyleStoredMetadata("Main", Argb.From(255, 0, 128, 0), 0),
                }),
            new IndicatorStoredMetadata("4e489182-8dfe-4c56-b5a9-8d66f87eaa07",
                new() {
                    new LineStyleStoredMetadata("Main", Argb.From(255, 0, 128, 0), 0),
                }),
            new IndicatorStoredMetadata("5f914ab5-43e5-455a-a2d4-fa1afbad1c33",
                new() {
                    new LineStyleStoredMetadata("Main", Argb.From(255, 0, 128, 0), 0),
                }),
            new IndicatorStoredMetadata("a70c70d3-e4cf-4359-9a8c-a5e2ed0007a9",
                new() {
                    new LineStyleStoredMetadata("Main", Argb.From(255, 0, 128, 0), 0),
                }),
            new IndicatorStoredMetadata("fcc1fa28-e5b1-45c3-80f3-816b47786373",
                new() {
                    new LineStyleStoredMetadata("Result", Argb.From(255, 0, 128, 0), 0),
                }),
            new IndicatorStoredMetadata("849d300a-c0fb-4d8f-a16d-c283ad96524e",
                new() {
                    new LineStyleStoredMetadata("Main", Argb.From(255, 0, 128, 0), 2),
                }),
            new IndicatorStoredMetadata("b2be4380-3fde-4e60-ac2b-2a3d7c897f0c",
                new() {
                    new LineStyleStoredMetadata("Main", Argb.From(255, 0, 128, 0), 0),
                }),
            new IndicatorStoredMetadata("a55af2bf-a30e-4e8f-925f-ef61c94e7ca2",
                new() {
                    new LineStyleStoredMetadata("Main", Argb.From(255, 0, 128, 0), 0),
                }),
            new IndicatorStoredMetadata("0a542a75-0e81-43ba-ae38-815c4efa20c7",
                new() {
                    new LineStyleStoredMetadata("Main", Argb.From(255, 0, 128, 0), 0),
                }),
            new IndicatorStoredMetadata("4fd26cbf-94be-455d-803a-2ed6ee9c0d41",
                new() {
                    new LineStyleStoredMetadata("Main", Argb.From(255, 0, 128, 0), 0),
                }),
            new IndicatorStoredMetadata("1ae09159-ffb9-420b-9266-9ffd917d019f",
                new() {
                    new LineStyleStoredMetadata("Main", Argb.From(255, 0, 128, 0), 0),
                }),
            new IndicatorStoredMetadata("1ac96612-3ac9-403a-afc6-82c4729ffeda",
                new() {
                    new LineStyleStoredMetadata("Main", Argb.From(255, 0, 128, 0), 0),
                }),
            new IndicatorStoredMetadata("e4853e46-7461-4e29-8a19-68261b99ecc0",
                new() {
                    new LineStyleStoredMetadata("Main", Argb.From(255, 0, 128, 0), 0),
                }),
            new IndicatorStoredMetadata("29912cc3-a806-4650-8d85-6e5bc6587e30",
                new() {
                    new LineStyleStoredMetadata("Main", Argb.From(255, 64, 224, 208), 0),
                }),
            new IndicatorStoredMetadata("09442a06-9e9d-4796-a057-07649a9edb01",
                new() {
                    new LineStyleStoredMetadata("Main", Argb.From(255, 255, 165, 0), 0),
                }),
            new IndicatorStoredMetadata("5227eb65-27c2-462a-8ad8-c7aa2d3614ca",
                new() {
                    new LineStyleStoredMetadata("%D", Argb.From(255, 255, 0, 0), 0),
                    new LineStyleStoredMetadata("%K", Argb.From(255, 0, 128, 0), 0),
                }),
            new IndicatorStoredMetadata("07959e7e-c04b-4228-9c12-44202177eafc",
                new() {
                    new LineStyleStoredMetadata("Main", Argb.From(255, 0, 128, 0), 0),
                }),
            new IndicatorStoredMetadata("5f636f92-acdd-4312-b8b8-f406aaedd7ed",
                new() {
                    new LineStyleStoredMetadata("Main", Argb.From(255, 64, 224, 208), 0),
                }),
            new IndicatorStoredMetadata("5e1b4028-4b4f-4fa2-8af6-60128b49446f",
                new() {
                    new LineStyleStoredMetadata("Main", Argb.From(255, 0, 128, 0), 0),
                }),
            new IndicatorStoredMetadata("8731e035-041f-43d2-b8dd-effabae8b186",
                new() {
                    new LineStyleStoredMetadata("Main", Argb.From(255, 64, 224, 208), 0),
                }),
            new IndicatorStoredMetadata("5a749598-7b0b-42c8-bede-9ac513232708",
                new() {
                    new LineStyleStoredMetadata("Main", Argb.From(255, 0, 128, 0), 0),
                }),
            new IndicatorStoredMetadata("6eec7bd3-e1b6-4f89-969a-75ab49fcac56",
                new() {
                    new LineStyleStoredMetadata("Main", Argb.From(255, 255, 165, 0), 0),
                }),
            new IndicatorStoredMetadata("4c273b0e-f579-4d34-89b9-7f47074dc67d",
                new() {
                    new LineStyleStoredMetadata("Main", Argb.From(255, 0, 128, 0), 0),
                }),
            new IndicatorStoredMetadata("26a77bf0-6944-47fc-99c6-26692e192181",
                new() {
                    new LineStyleStoredMetadata("Main", Argb.From(255, 0, 128, 0), 0),
                }),
            new IndicatorStoredMetadata("c096a446-dd0e-4a77-ba4e-b3b5bc7d4821",
                new() {
                    new LineStyleStoredMetadata("Main", Argb.From(255, 0, 128, 0), 0),
                }),
            new IndicatorStoredMetadata("b258f926-b59f-481a-a070-5a155c2e72bb",
                new() {
                    new LineStyleStoredMetadata("Main", Argb.From(255, 0, 128, 0), 0),
                }),
            new IndicatorStoredMetadata("86ca9bcc-cdf5-4d22-b5ad-557dc290839c",
                new() {
                    new LineStyleStoredMetadata("Main", Argb.From(255, 0, 128, 0), 0),
                }),
            new IndicatorStoredMetadata("2f54ed02-91d8-4f86-9ca6-f85690668c31",
                new() {
                    new LineStyleStoredMetadata("Main", Argb.From(255, 0, 128, 0), 0),
                }),
            new IndicatorStoredMetadata("e39266f4-8311-4f81-99bb-e8973d7fd759",
                new() {
                    new LineStyleStoredMetadata("Main", Argb.From(255, 0, 128, 0), 0),
                }),
            new IndicatorStoredMetadata("aa733eb2-5f1d-4958-acdd-229c8c1e297f",
                new() {
                    new LineStyleStoredMetadata("Main", Argb.From(255, 64, 224, 208), 0),
                }),
            new IndicatorStoredMetadata("344660e2-13d6-4326-a97d-20576fc93316",
                new() {
                    new LineStyleStoredMetadata("Main", Argb.From(255, 64, 224, 208), 0),
                }),
            new IndicatorStoredMetadata("c69394c0-b272-4222-af45-ebfd1884651c",
                new() {
                    new LineStyleStoredMetadata("Main", Argb.From(255, 0, 128, 0), 0),
                }),
            new IndicatorStoredMetadata("b1689df3-6af2-47f7-a5ee-ba503aa8e962",
                new() {
                    new LineStyleStoredMetadata("Main", Argb.From(255, 0, 128, 0), 0),
                }),
        };
    }
}
