/*
 * Builds the JSON strings that are posted to the chart web view. Each one is an envelope with
 * clientMsgId, type and payload. The pushed ChartSettingsEvent has an empty id because it answers
 * no request. The GetChartSettings and SetChartSettings replies echo the caller's id so the web
 * side can match each reply to its request. Both settings messages share CreatePayloadObject.
 */
using System;
using System.Text.Json;
using System.Text.Json.Nodes;
using Core.Container;
using Mobile.Domain.Chart.Settings;
using Mobile.Domain.Chart.Settings.Json;

namespace Mobile.Infrastructure.PostMessages;

[Export(typeof(IChartSettingsPostMessageCreator))]
public class ChartSettingsPostMessageCreator:IChartSettingsPostMessageCreator
{
    public string CreateChartSettingsJsonMessage(ChartSettingsRootDto chartSettings)
    {
        var rootObject = new JsonObject
        {
            ["clientMsgId"] = string.Empty,
            ["type"] = "MobileWeb/ChartSettingsEvent",
            ["payload"] = CreatePayloadObject(chartSettings)
        };

        return rootObject.ToJsonString();
    }

    public string CreateGetChartSettingsJsonMessage(string messageId, ChartSettingsRootDto chartSettings)
    {
        var rootObject = new JsonObject
        {
            ["clientMsgId"] = messageId,
            ["type"] = "MobileWeb/GetChartSettings",
            ["payload"] = CreatePayloadObject(chartSettings)
        };

        return rootObject.ToJsonString();
    }

    public string CreateSetChartSettingsResponseJsonMessage(string messageId)
    {
        var rootObject = new JsonObject
        {
            ["clientMsgId"] = messageId,
            ["type"] = "MobileWeb/SetChartSettings",
            ["payload"] = new JsonObject()
        };

        return rootObject.ToJsonString();
    }

    private static JsonObject CreatePayloadObject(ChartSettingsRootDto chartSettings)
    {
        var payloadObject = new JsonObject();
        // Each setting is keyed by the name of its SettingType enum value. Bool settings stay JSON
        // booleans, and the magnet type is written as its enum name in lower case. Any other
        // setting subclass matches no case and is left out without a log.
        foreach (var chartSetting in chartSettings.Settings)
        {
            switch (chartSetting)
            {
                case WebViewBoolChartSetting boolChartSetting:
                    payloadObject[chartSetting.SettingType.ToString()] = boolChartSetting.Value;
                    break;
                case WebViewMagnetTypeChartSetting magnetTypeChartSetting:
                    payloadObject[chartSetting.SettingType.ToString()] = magnetTypeChartSetting.Value.ToString().ToLower();
                    break;
            }
        }

        // ChartColor is serialized through WebViewArgbJsonConverter, with a new options instance
        // on each call. It is written after the loop, so it overwrites any setting whose
        // SettingType name is also ChartColor.
        var chartColorObject = JsonSerializer.SerializeToNode(chartSettings.ChartColor, new JsonSerializerOptions { Converters = { new WebViewArgbJsonConverter() } });
        payloadObject["ChartColor"] = chartColorObject;

        return payloadObject;
    }
}
