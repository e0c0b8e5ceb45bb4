/*
 * Turns a plugin metadata JSON string into an IPluginMetaDataInfo and reports success through a
 * Try pattern instead of throwing. TryParse reads the WebViewPlugin object, pulls three boolean
 * flags and a broker ID list, and hands each placement element to ParsePlacement. A missing or
 * wrongly typed field falls back to false, an empty array or a default value. Malformed JSON, or a
 * non-object where an object is read, raises an exception that is caught, logged and returned as
 * false.
 */
using System;
using System.Linq;
using System.Text.Json;
using System.Diagnostics.CodeAnalysis;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;

namespace Mobile.Domain.Plugin;

[Export(InstanceKind.Singleton, typeof(IPluginMetaDataParser))]
public class PluginMetaDataParser : IPluginMetaDataParser
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(PluginMetaDataParser));

    /// <inheritdoc />
    public bool TryParse(string pluginMetaData, [NotNullWhen(true)] out IPluginMetaDataInfo? pluginMetaDataInfo)
    {
        // The out value must be set before any return, so every false path leaves it null.
        pluginMetaDataInfo = null;
        
        if (string.IsNullOrEmpty(pluginMetaData))
        {
            return false;
        }

        try
        {
            // Comments are skipped and trailing commas are accepted, so input such as
            // {"WebViewPlugin":{},} still parses.
            var parseOptions = new JsonDocumentOptions
            {
                CommentHandling = JsonCommentHandling.Skip,
                AllowTrailingCommas = true
            };
            var metaData = JsonDocument.Parse(pluginMetaData, parseOptions);
            
            // TryGetProperty throws if the root is not a JSON object, for example a bare array;
            // the catch below turns that into false.
            if (!metaData.RootElement.TryGetProperty("WebViewPlugin", out var pluginProperty))
            {
                return false;
            }

            // Only the JSON literal true counts: "true" as a string or 1 yields false.
            var isDraft = pluginProperty.TryGetProperty("IsDraft", out var isDraftProperty) 
                         && isDraftProperty.ValueKind == JsonValueKind.True;

            var isPayable = pluginProperty.TryGetProperty("IsPayable", out var isPayableProperty) 
                         && isPayableProperty.ValueKind == JsonValueKind.True;

            var isBrokerLimited = pluginProperty.TryGetProperty("BrokerLimited", out var brokerLimitedProperty) 
                         && brokerLimitedProperty.ValueKind == JsonValueKind.True;

            // Non-string entries are dropped, and a missing or non-array value gives an empty
            // array, so the list is never null.
            var brokersWhiteList = pluginProperty.TryGetProperty("BrokersWhiteList", out var brokersWhiteListProperty) 
                               && brokersWhiteListProperty.ValueKind == JsonValueKind.Array 
                ? brokersWhiteListProperty.EnumerateArray()
                    .Where(x => x.ValueKind == JsonValueKind.String)
                    .Select(x => x.GetString())
                    .OfType<string>()
                    .ToArray() 
                : Array.Empty<string>();
            
            // Entries that ParsePlacement rejects come back null and are filtered out, so the
            // result can be shorter than the JSON array.
            var placements = pluginProperty.TryGetProperty("Placements", out var placementsProperty) 
                             && placementsProperty.ValueKind == JsonValueKind.Array 
                ? placementsProperty.EnumerateArray()
                    .Select(ParsePlacement)
                    .OfType<PluginPlacementInfo>()
                    .ToArray()
                : Array.Empty<PluginPlacementInfo>();

            pluginMetaDataInfo = new PluginMetaDataInfo(isDraft, isPayable, isBrokerLimited, brokersWhiteList, placements);

            return true;
        }
        catch (Exception e)
        {
            // Only the message is logged; the caller sees just false.
            _logger.DevError($"Exception while parsing plugin meta data: {e.Message}");
            return false;
        }
    }

    private static PluginPlacementInfo? ParsePlacement(JsonElement jsonElement)
    {
        // Returns null, which the caller filters out, when Placement is missing, not a string, or
        // not one of the known names.
        if (!jsonElement.TryGetProperty("Placement", out var placementName) ||
            placementName.ValueKind != JsonValueKind.String)
        {
            return null;
        }

        var placementNameString = placementName.GetString();

        // The cast to a nullable enum lets the default arm yield null for unknown names.
        var placementType = placementNameString switch
        {
            "TRADE_TAB_BOTTOM_SHEET" => PluginPlacement.TradeAppBottomSheet,
            "SYMBOL_OVERVIEW_BOTTOM_SHEET" => PluginPlacement.SymbolOverviewBottomSheet,
            "SYMBOL_OVERVIEW_NATIVE_BLOCK" => PluginPlacement.SymbolOverviewEmbedded,
            _ => (PluginPlacement?)null
        };

        if (placementType is null)
        {
            return null;
        }

        var url = jsonElement.TryGetProperty("Url", out var urlProperty) 
                  && urlProperty.ValueKind == JsonValueKind.String
            ? urlProperty.GetString()
            : string.Empty;
        
        // Stays 0 when neither ScreenPercent nor Size is given.
        var screenFraction = 0f;
        
        // ScreenPercent takes priority over Size and is a percentage, so 35 becomes 0.35.
        if (jsonElement.TryGetProperty("ScreenPercent", out var screenPercentProperty) 
            && screenPercentProperty.ValueKind == JsonValueKind.Number)
        {
            screenFraction = screenPercentProperty.GetSingle() / 100.0f;
        }
        else if (jsonElement.TryGetProperty("Size", out var placementSize) 
                 && placementSize.ValueKind == JsonValueKind.String)
        {
            // S, M and L map to 0.2, 0.35 and 0.5, and any other string also gives 0.5.
            screenFraction = placementSize.GetString() switch
            {
                "S" => 0.2f,
                "M" => 0.35f,
                "L" => 0.5f,
                _ => 0.5f
            };
        }

        // GetString is typed as nullable, so the fallback keeps Url non-null.
        return new PluginPlacementInfo(placementType.Value, url ?? string.Empty, screenFraction);
    }
}
