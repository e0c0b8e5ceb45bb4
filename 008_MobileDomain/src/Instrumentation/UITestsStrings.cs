/*
 * Shared constants and switches for UI test instrumentation. They cover deep-link names, log
 * marker texts, time formats, automation identifiers, the protobuf message types whose traffic is
 * logged, and mutable static flags that change app behaviour during tests.
 */
using Core.Protobuf.Blotter;
using Core.Protobuf.CId.Messages;
using Core.Protobuf.JavaMirror.Messages;
using Core.Protobuf.Server.Common;
using Core.Protobuf.Social;

namespace Mobile.Domain.Instrumentation;

public static class UITestsStrings
{
    public const string UITestsStartedDeepLink = "uitestsstarted";
    public const string UITestsLogout = "uitestslogout";
    public const string UITestsStartedDeepLinkApplied = "UI Tests deep link applied";
    public const string NavigatedToExternalBrowser = "Start open url in external browser:";
    /// <summary>
    /// Custom DateTime format: two-digit month and day, then 24-hour hours, minutes, seconds and
    /// milliseconds.
    /// </summary>
    public const string TimeFormat = "MM-dd HH:mm:ss.fff";
    /// <summary>
    /// The "c" constant TimeSpan format is culture-invariant; for example, 90 seconds prints as
    /// 00:01:30.
    /// </summary>
    public const string TimeSpanFormat = "c";
    public const string AlgoHelpButton = "Algo_HelpButton";
    public const string CopyHelpButton = "Copy_HelpButton";
    public const string InviteHelpButton = "Invite_HelpButton";
    /// <summary>
    /// nameof makes the value the identifier's own name, so it stays in step if the constant is
    /// renamed.
    /// </summary>
    public const string NavigationBarNoConnectionLabel = nameof(NavigationBarNoConnectionLabel);
    
    public const string ProtoLoggedMark = "UITests logged";

    public const string AlgoListIsEmpty = "AlgoAppEnabilityProvider|Algo access list is empty";
    /// <summary>
    /// A collection expression fills this, and the IEnumerable type lets consumers only enumerate
    /// the message types, not add to them.
    /// </summary>
    public static readonly IEnumerable<Type> LoggedProtoTypes =
    [
        typeof(ProtoReadyTradesListRes), typeof(ProtoCSv1TraderAuthTokenReq), typeof(ProtoCHCtidTokenAuthRes),
        typeof(ProtoSLAlgoAccessListRes), typeof(ProtoSLGetMyPartnerRes), typeof(ProtoFavoriteLightSymbolsRes),
        typeof(ProtoReadyGroupRes), typeof(ProtoSymbolByIdRes), typeof(ProtoSymbolByNameRes), typeof(ProtoAssetByIdRes),
        typeof(ProtoCHCtidTraderAccountListRes), typeof(ProtoCIDAgreementConfirmationListRes),
        typeof(ProtoCHAuthCtidRes), typeof(ProtoCHCreateCtidRes), typeof(ProtoExecutionEvent),
        typeof(ProtoCIDGetTradingCentralReq), typeof(ProtoCIDGetTradingCentralRes), typeof(ProtoBlotterItemListReq), 
        typeof(ProtoBlotterItemListRes), typeof(ProtoCIDTradingCentral), typeof(ProtoCIDSessionDataReq),
        typeof(ProtoCHCtidAuthEvent), typeof(ProtoReadyAccountRes), typeof(ProtoCIDGetAutochartistRes),
        typeof(ProtoJMGetAccountEquityRes)
    ];
    
    public const string LogOutFailed = "Logout from UITests failed";
    public const string AppDisplayVersion = "App DisplayVersion:";
    
    /// <summary>
    /// These are static fields, not constants, so they can be switched at runtime. All start as
    /// false.
    /// </summary>
    public static bool TouchValidationPanelIsHiddenForUITests = false;
    public static bool SpecificUITestsDtoSerializationOn = false;
    public static bool DoNotSendGreylogAnalyticsRequests = false;
    public static bool DoNotShowTimezoneMismatchDialog = false;
}
