namespace Mobile.Domain.Trading;

/// <summary>
/// ⚠️ Do not change without checking analytics methodName mapping.
/// Strings must always match the iOS version, otherwise funnels in analytical systems will break.
/// </summary>
public static class MethodNames
{
    /// <summary>
    /// orderWindow and CreateOrderWindow differ in spelling and case and are separate analytics
    /// values, so keep each exact.
    /// </summary>
    public const string OrderWindow = "orderWindow";
    public const string CreateOrderWindow = "CreateOrderWindow";
    public const string SignalLink = "SignalLink";
    public const string ChartQuickTrading = "chartQT";
    /// <summary>
    /// chartQT and chartQTpending are distinct values; the pending one has no separator, so do not
    /// add one.
    /// </summary>
    public const string ChartQuickTradingPending = "chartQTpending";

    public const string ModifyPositionWindow = "modifyPositionWindow";

    /// <summary>
    /// The suffixes _Reverse, _Double and _Close mark the action taken from the same screen. Keep
    /// the underscore and capitalization exact.
    /// </summary>
    public const string ModifyPositionWindowReverse = "modifyPositionWindow_Reverse";

    public const string ModifyPositionWindowDouble = "modifyPositionWindow_Double";

    public const string ModifyPositionWindowClose = "modifyPositionWindow_Close";

    public const string TradeWatch = "tradeWatch";

    public const string TradeWatchClose = "tradeWatch_Close";

    public const string ModifyPositionOnChartClose = "modifyPositionOnChart_Close";

    public const string ModifyPositionOnChartDouble = "modifyPositionOnChart_Double";

    public const string ModifyPositionOnChartReverse= "modifyPositionOnChart_Reverse";

    public const string SymbolWindow = "symbolWindow";

    public const string AutochartistWindow = "autochartistWindow";

    /// <summary>
    /// Built from AutochartistWindow plus the #light suffix, so renaming that constant's value
    /// changes this one too.
    /// </summary>
    public const string AutochartistWindowLight = $"{AutochartistWindow}#light";
    /// <summary>
    /// Target window on the Dispatcher Button in signal notification that opens Target screen with a button on bottom
    /// </summary>
    public const string Target = "target";

    /// <summary>
    /// Target on the screen targetDetails or old versions targetWindow opened from Push Notification. Notification was sent from Target that the position got in the area, so client opens from notification the Target details screen.
    /// </summary>
    public const string TargetDetails = "targetDetails";

    /// <summary>
    /// Present on the Blotter top menu
    /// </summary>
    public const string BlotterTarget = "blotter_Target";

    /// <summary>
    /// Present on the Blotter top menu
    /// </summary>
    public const string BlotterAutochartist = "blotter_Autochartist";

    /// <summary>
    /// Present on the Blotter top menu
    /// </summary>
    public const string BlotterCustomBrokerMessage = "blotter_BrokerMessage";

    public const string WatchlistsDropdown = "watchlistsDropdown";

    public const string FindSymbolScreen = "findSymbolScreen";

    public const string SymbolOverview = "symbolOverview";

    public const string MainMenu = "mainMenu";

    public const string PriceAlerts = "priceAlerts";

    public const string SymbolPriceAlerts = "symbolPriceAlerts";

    /// <summary>
    /// CloseAll and CloseSingle are short values that do not follow the screen naming used above.
    /// </summary>
    public const string CloseAll = "all";

    public const string CloseSingle = "single";

    public const string ModifyPosition = "modifyPosition";

    /// <summary>
    /// Distinct from ChartQuickTrading; choose the constant by entry point.
    /// </summary>
    public const string Chart = "chart";

    /// <summary>
    /// From the Menu screen > Tips and Tricks.
    /// </summary>
    public const string TutorialShownFromMenu = "menu";

    /// <summary>
    /// This case is for a new user
    /// </summary>
    public const string TutorialShownAutomatically = "automatically";

    /// <summary>
    /// Fate from deeplink from marketing campaign
    /// </summary>
    public const string TutorialShownFromDeeplink = "deeplink";

    // Set this methodName if RiskReward object has StopLoss or LanmeTor
	public const string RiskRewardObject = "RiskRewardObject";
}
