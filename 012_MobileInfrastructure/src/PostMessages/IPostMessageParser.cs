/*
 * Reads fields from one raw post message string: the Try methods report success as a bool with an
 * out value, while chart settings and chart colors are parsed straight into DTOs.
 */
using Mobile.Domain.Chart.Settings;
using Mobile.Domain.Chart.Settings.Json;

namespace Mobile.Infrastructure.PostMessages
{
    public interface IPostMessageParser
    {
        bool TryParseMessageType(string message, out PostMessageType messageType);
        bool TryParseAlgorithmId(string message, out int algorithmId);
        bool TryParseNickname(string message, out string nickname);
        bool TryParseClientMsgId(string message, out string clientMsgId);
        ChartSettingsRootDto ParseChartSettings(string message);
        bool TryParseBrokerImmutableSimplifiedName(string message, out string o);
        WebViewChartColorsJson ParseChartColor(string message);
    }

    /// <summary>
    /// Members have implicit values: AlgoShare is 0, Unknown is 9 and BackRequested is 10, so
    /// default(PostMessageType) is AlgoShare, not Unknown, and inserting a member shifts every
    /// value after it.
    /// </summary>
    public enum PostMessageType
    {
        AlgoShare,
        AlgoHelp,
        AlgoOpenProfile,
        AlgoCreateLiveAccount,
        InviteOpenAlgo,
        SetChartSettings,
        SetChartColor,
        OpenChartSettingsColor,
        GetChartSettings,
        Unknown,
        BackRequested,
        LogOutRequested,
        OpenBrokerSelection,
        OpenNewTradingAccount,
        OpenNewTeldalioTradingAccount,
        ProtoRequest
    }
}
