/*
 * Reads JSON messages posted from the web view and extracts a message type, payload fields or
 * chart settings. Each public method parses the raw string again, through CreateJsonObject or
 * JsonDocument, so no state is shared between calls. Malformed JSON is logged and treated as
 * missing data rather than thrown. The Try methods return false, or an empty value, for absent
 * fields. ParseChartSettings turns the payload's keys into typed chart settings, with chart
 * colours deserialized as a separate object.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Nodes;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.Chart.Settings;
using Mobile.Domain.Chart.Settings.Json;
using Mobile.Domain.Drawings.Magnet;

namespace Mobile.Infrastructure.PostMessages;

[Export(typeof(IPostMessageParser))]
public class PostMessageParser : IPostMessageParser
{
    private readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(PostMessageParser));

    public bool TryParseMessageType(string message, out PostMessageType messageType)
    {
        var jsonObject = CreateJsonObject(message);
        // A null object or a missing "type" gives a null string, which the switch maps to Unknown.
        var msgType = (string?) jsonObject?["type"];

        // Type strings are matched exactly and case-sensitively. Any unlisted value yields
        // Unknown, and the method returns false.
        messageType = msgType switch
        {
            "Automate/Share" => PostMessageType.AlgoShare,
            "Automate/Help" => PostMessageType.AlgoHelp,
            "Automate/OpenProfile" => PostMessageType.AlgoOpenProfile,
            "Automate/CreateLiveAccount" => PostMessageType.AlgoCreateLiveAccount,
            "Invite/OpenAlgo" => PostMessageType.InviteOpenAlgo,
            "MobileWeb/SetChartColor" => PostMessageType.SetChartColor,
            "MobileWeb/SetChartSettings" => PostMessageType.SetChartSettings,
            "MobileWeb/OpenChartSettingsColor" => PostMessageType.OpenChartSettingsColor,
            "MobileWeb/GetChartSettings" => PostMessageType.GetChartSettings,
            "MobileWeb/BackRequested" => PostMessageType.BackRequested,
            "MobileWeb/Logout" => PostMessageType.BackRequested,
            "MobileWeb/OpenBrokerSelection" => PostMessageType.OpenBrokerSelection,
            "MobileWeb/OpenNewTradingAccount" => PostMessageType.OpenNewTradingAccount,
            "MobileWeb/OpenNewTeldalioTradingAccount" => PostMessageType.OpenNewTeldalioTradingAccount,
            "MobileWeb/ProtoRequest" => PostMessageType.ProtoRequest,
            _ => PostMessageType.Unknown
        };

        return messageType != PostMessageType.Unknown;
    }

    public bool TryParseAlgorithmId(string message, out int algorithmId)
    {
        var jsonObject = CreateJsonObject(message);

        try
        {
            // A missing payload or id becomes -1, and -1 is the failure marker, so a real id of -1
            // also reports false. A value of the wrong JSON kind throws InvalidOperationException,
            // which is caught below.
            algorithmId = (int?) jsonObject?["payload"]?["algorithmId"] ?? -1;
        }
        catch (InvalidOperationException exception)
        {
            _logger.DevError($"Failed to parse algorithm id from json automate message. Reason: {exception.Message}");
            algorithmId = -1;
        }

        return algorithmId != -1;
    }

    public bool TryParseNickname(string message, out string nickname)
    {
        var jsonObject = CreateJsonObject(message);
        var payloadNickname = (string?) jsonObject?["payload"]?["nickname"];
        // An absent or non-object structure gives an empty nickname and a false result. The
        // nickname cast here has no try/catch, unlike the other fields.
        nickname = payloadNickname ?? string.Empty;
        return !string.IsNullOrEmpty(nickname);
    }

    public bool TryParseClientMsgId(string message, out string clientMsgId)
    {
        var jsonObject = CreateJsonObject(message);

        try
        {
            // clientMsgId is read from the message root, not from the payload.
            var payloadId = (string?) jsonObject?["clientMsgId"];
            clientMsgId = payloadId ?? string.Empty;
        }
        catch (InvalidOperationException exception)
        {
            _logger.DevError($"Failed to parse clientMsgId from json common message. Reason: {exception.Message}");
            clientMsgId = string.Empty;
        }

        return !string.IsNullOrEmpty(clientMsgId);
    }

    /// <summary>
    /// Returns null when the payload is absent, a key is unknown, or ChartColor fails to parse. Any
    /// exception thrown while walking the keys is logged, and the settings collected so far are
    /// still returned.
    /// </summary>
    public ChartSettingsRootDto? ParseChartSettings(string message)
    {
        var chartSettings = new List<IWebViewChartSetting>();
        var jsonObject = CreateJsonObject(message);
        WebViewChartColorsJson? chartColorSetting = null;

        try
        {
            var payload = jsonObject?["payload"];

            if (payload == null)
            {
                return null;
            }

            // AsObject throws when the payload is not a JSON object. The outer catch handles this,
            // so the result is an empty settings array.
            foreach (var (key, value) in payload.AsObject())
            {
                // ChartColor is excluded here so that it reaches the separate colour branch, even
                // though it parses as a valid enum name.
                if (key != nameof(ChartSettingTypes.ChartColor) && Enum.TryParse<ChartSettingTypes>(key, out var chartSettingType))
                {
                    switch (chartSettingType)
                    {
                        case ChartSettingTypes.ShowHistoricalPositions:
                        case ChartSettingTypes.ShowActivePositions:
                        case ChartSettingTypes.ShowHistoricalOrders:
                        case ChartSettingTypes.ShowActiveOrders:
                        case ChartSettingTypes.ShowHistoricalInvestorDeals:
                        case ChartSettingTypes.ShowMarketMakerIndicator:
                        case ChartSettingTypes.ShowPriceAlert:
                        case ChartSettingTypes.ShowMarketClosingTimeIndicator:
                        case ChartSettingTypes.ShowMarketOpeningTimeIndicator:
                        case ChartSettingTypes.ShowProfitLossIndicator:
                        case ChartSettingTypes.ShowCloseByIndicator:
                        case ChartSettingTypes.ShowDealMap:
                            // Only real JSON booleans are accepted. A string such as "true"
                            // throws, which ends parsing with the settings gathered so far.
                            if (value is JsonValue jsonValue && jsonValue.TryGetValue<bool>(out var valueAsBool))
                            {
                                chartSettings.Add(new WebViewBoolChartSetting(chartSettingType, valueAsBool));
                            }
                            else
                            {
                                throw new InvalidOperationException($"Wrong value type for bool chart setting {value}");
                            }

                            break;

                        case ChartSettingTypes.Magnet:
                            // Magnet values are compared case-insensitively through their text
                            // form. For example, "Strong" gives MagnetType.Strong, and any other
                            // value throws.
                            var magnetType = value?.ToString()?.ToLowerInvariant() switch
                            {
                                "weak" => MagnetType.Weak,
                                "strong" => MagnetType.Strong,
                                "disabled" => MagnetType.Disabled,
                                _ => throw new InvalidOperationException($"Wrong value type for Magnet chart setting {value}")
                            };

                            chartSettings.Add(new WebViewMagnetTypeChartSetting(chartSettingType, magnetType));
                            break;

                        default:
                            // Enum members not listed above reach this branch. The exception is
                            // caught by the outer handler.
                            throw new ArgumentOutOfRangeException("setting");
                    }
                }
                else if (key == nameof(ChartSettingTypes.ChartColor))
                {
                    // ParseChartColor parses the whole message again and reads payload.ChartColor
                    // itself. The break that follows means keys after ChartColor are not read.
                    var chartColors = ParseChartColor(message);
                    if (chartColors is null)
                    {
                        return null;
                    }

                    chartColorSetting = chartColors;
                    break;
                }
                else
                {
                    // A key that is not a ChartSettingTypes name rejects the whole message,
                    // discarding settings already collected.
                    _logger.DevError("Unknown chart setting type: " + key);
                    return null;
                }
            }
        }
        catch (Exception exception)
        {
            // Execution falls through to build the root from the partial settings list.
            _logger.DevError("Failed to parse chart settings: " + exception.Message);
        }

        return new ChartSettingsRootDto {Settings = chartSettings.ToArray(), ChartColor = chartColorSetting};
    }

    public bool TryParseBrokerImmutableSimplifiedName(string message, out string brokerImmutableSimplifiedName)
    {
        var jsonObject = CreateJsonObject(message);

        try
        {
            // The broker name is read from the message root, not from the payload.
            var payloadId = (string?) jsonObject?["broker"];
            brokerImmutableSimplifiedName = payloadId ?? string.Empty;
        }
        catch (InvalidOperationException exception)
        {
            _logger.DevError($"Failed to parse broker from json common message. Reason: {exception.Message}");
            brokerImmutableSimplifiedName = string.Empty;
        }

        return !string.IsNullOrEmpty(brokerImmutableSimplifiedName);
    }

    public WebViewChartColorsJson? ParseChartColor(string message)
    {
        try
        {
            // JsonDocument is used here instead of JsonNode so that the colour element can be
            // deserialized straight from its raw text.
            var jsonDocument = JsonDocument.Parse(message);
            var rootElement = jsonDocument.RootElement;

            if (rootElement.TryGetProperty("payload", out var payload) && payload.TryGetProperty(nameof(ChartSettingTypes.ChartColor), out var colorElement))
            {
                // Deserialize uses default serializer options, so property names must match
                // WebViewChartColorsJson's members exactly, including case.
                return JsonSerializer.Deserialize<WebViewChartColorsJson>(colorElement.GetRawText());
            }
        }
        catch (Exception exception)
        {
            _logger.DevError($"Failed to parse color from json common message. Reason: {exception.Message}");
            return null;
        }

        return null;
    }

    private JsonObject? CreateJsonObject(string jsonString)
    {
        try
        {
            // A JSON null literal parses to null, and a non-object root makes AsObject throw
            // InvalidOperationException. Only JsonException is caught here.
            return JsonNode.Parse(jsonString)
                ?.AsObject();
        }
        catch (JsonException exception)
        {
            _logger.DevError("Failed to parse json automate message. Reason: " + exception.Message);
            return null;
        }
    }
}
