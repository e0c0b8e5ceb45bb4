/*
 * String constants for analytics, grouped into nested static classes for alert types,
 * authentication channels, event names, plugin errors, property keys and property values. Every
 * member is a const string, so callers in other assemblies get the value copied in at compile
 * time, and a changed value only reaches them once they are rebuilt. Some groups repeat the same
 * text, such as "email" in three of them, so a string alone does not tell which constant produced
 * it.
 */
namespace Mobile.Domain.Analytic.Events
{
  public static class AnalyticsConstants
  {
    /// <summary>
    /// Alert delivery kinds sent as lowercase text; All here and Values.All share the string "all".
    /// </summary>
    public static class AlertTypes
    {
      public const string Email = "email";
      public const string Push = "push";
      public const string All = "all";
      public const string Popup = "popup";
    }

    /// <summary>
    /// Each value is the lowercase form of its constant name, e.g. Facebook maps to "facebook" and
    /// OAuth to "oauth".
    /// </summary>
    public static class AuthenticationChannels
    {
      public const string Email = "email";

      public const string Facebook = "facebook";

      public const string Google = "google";

      public const string Apple = "apple";

      public const string Token = "token";

      public const string OAuth = "oauth";
    }

    /// <summary>
    /// Most values are the constant name in camelCase, but several differ in spelling or case, so
    /// look up the constant rather than deriving the string from its name.
    /// </summary>
    public static class Events
    {
      public const string RegWindowOpened = "regWindowOpened";
      public const string SignUpClicked = "signUpClicked";
      /// <summary>
      /// The text "cTIDCreated" differs in case from the constant name, so a case-sensitive
      /// comparison treats the two spellings as different.
      /// </summary>
      public const string CtidCreated = "cTIDCreated";
      public const string WasAuthorized = "wasAuthorized";
      public const string LoggedIn = "loggedIn";
      public const string AccountWindowOpened = "accountWindowOpened";
      public const string AccountCreated = "accountCreated";
      public const string ConfirmEmailLinkRequested = "confirmEmailLinkRequested";
      public const string KycDocsOpened = "kycDocsOpened";
      /// <summary>
      /// The value is "depositOpened", not "depositScreenOpened", so the text sent is shorter than
      /// the constant name.
      /// </summary>
      public const string DepositScreenOpened = "depositOpened";
      public const string SignInClicked = "signInClicked";
      public const string AccountSwitched = "accountSwitched";
      public const string WithdrawalOpened = "withdrawalOpened";
      public const string OrderSubmitted = "orderSubmitted";
      public const string OrderAccepted = "orderAccepted";
      public const string ShareLinkCopied = "shareLinkCopied";
      public const string SignOutClicked = "signOutClicked";
      public const string OpenedByPush = "openedByPush";
      public const string SwitchToLiveBadgeClicked = "switchToLiveBadgeClicked";
      public const string CreateWatchlistOpened = "createWatchlistOpened";
      public const string WatchlistCreated = "watchlistCreated";
      public const string WatchlistSymbolAdded = "watchlistSymbolAdded";
      public const string PriceAlertCreated = "priceAlertCreated";
      public const string PriceAlertRemoved = "priceAlertRemoved";
      public const string ProtectionAdded = "protectionAdded";
      public const string ToolApplied = "toolApplied";
      public const string ChartTypeChanged = "chartTypeChanged";
      public const string IndicatorAdded = "indicatorAdded";
      public const string ChatOpened = "chatOpened";
      public const string PartnerRequestSent = "partnerRequestSent";
      public const string SparkChartsSettingsOpened = "sparkChartsSettingsOpened";
      public const string PromptReviewShown = "promptReviewShown";
      public const string TutorialShown = "tutorialShown";
      public const string TutorialPostponed = "tutorialPostponed";
      public const string TutorialStarted = "tutorialStarted";
      public const string TutorialStepPassed = "tutorialStepPassed";
      public const string TutorialFinished = "tutorialFinished";
      public const string BlotterOpened = "blotterOpened";
      public const string GoToStrategyTap = "goToStrategyTap";
      public const string GoToInvestmentTap = "goToInvestmentTap";
      public const string RemoveFundsTap = "removeFundsTap";
      public const string ManageSessionsTap = "manageSessionsTap";
      public const string CalendarAffectedSymbolsTap = "calendarAffectedSymbolsTap";
      public const string ModifyPositionTap = "modifyPositionTap";
      public const string OpenDealTap = "openDealTap";
      public const string RepeatOrderTap = "repeatOrderTap";
      public const string BlotterFilterApplied = "blotterFilterApplied";
      public const string BlotterEventShown = "blotterEventShown";
      public const string BrokerMessageAffectedSymbolsTap = "brokerMessageAffectedSymbolsTap";

      /// <summary>
      /// Strategy and copying event names, from BecomeStrategyProviderOpened through
      /// StrategyEquityStopLossRemoved, are each the plain camelCase form of their constant name.
      /// </summary>
      public const string BecomeStrategyProviderOpened = "becomeStrategyProviderOpened";

      public const string StrategyPageOpened = "strategyPageOpened";

      public const string StartCopyingOpened = "startCopyingOpened";
      public const string CopyingStarted = "copyingStarted";
      public const string CopyingStopped = "copyingStopped";
      public const string CopyingRestarted = "copyingRestarted";

      public const string StrategiesFilterApplied = "strategiesFilterApplied";

      public const string InvestmentStrategyOpened = "investmentStrategyOpened";

      public const string StrategyAddFunds = "strategyAddFunds";

      public const string StrategyEquityStopLossSet = "strategyEquityStopLossSet";

      public const string StrategyEquityStopLossRemoved = "strategyEquityStopLossRemoved";

      #region Chart Tutorial

      /// <summary>
      /// Chart tutorial names are kept separate from the general tutorial names TutorialShown
      /// through TutorialFinished above.
      /// </summary>
      public const string ChartTutorialFinished = "chartTutorialFinished";
      public const string ChartTutorialStarted = "chartTutorialStarted";
      public const string ChartTutorialSkipped = "chartTutorialSkipped";

      #endregion

      #region Plugins
      /// <summary>
      /// Plugin values begin with an uppercase W and write "plugins" in lowercase, so each one
      /// differs in case from its constant name, e.g. WebviewPluginsOpenTap sends
      /// "WebviewpluginsOpenTap".
      /// </summary>
      public const string WebviewPluginsPanelOpen = "WebviewpluginsPanelOpen";
      public const string WebviewPluginsOpenTap = "WebviewpluginsOpenTap";
      public const string WebviewPluginsLongTap = "WebviewpluginsLongTap";
      public const string WebviewPluginsSettingsBsOpen = "WebviewpluginsSettingsBsOpen";
      public const string WebviewPluginsBsOpen = "WebviewpluginsBsOpen";
      public const string WebviewPluginsAddFromStore = "WebviewpluginsAddFromStore";
      public const string WebviewPluginsDelete = "WebviewpluginsDelete";
      public const string WebviewPluginsReport = "WebviewpluginsReport";
      public const string WebviewPluginsError = "WebviewpluginsError";

      #endregion

      /// <summary>
      /// Chart colors and chart settings each come as a Started and Finished pair.
      /// </summary>
      public const string ChartColorsStarted = "chartColorsStarted";
      public const string ChartColorsFinished = "chartColorsFinished";

      public const string ChartSettingsStarted = "chartSettingsStarted";
      public const string ChartSettingsFinished = "chartSettingsFinished";

      public const string InviteLink1IsShared = "inviteLink1IsShared";

      public const string Qr1IsOpened = "qr1IsOpened";

      public const string AppIsOpenedWithSignalLink = "appIsOpenedWithSignalLink";

      public const string PaButtonFromOverviewClicked = "paButtonFromOverviewClicked";

      public const string DragtBottomSheetStarted = "dragtBottomSheetStarted";

      /// <summary>
      /// BurgerMenuIcon and DepositTabBar send PascalCase values that match their names exactly,
      /// unlike the camelCase event names above.
      /// </summary>
      public const string BurgerMenuIcon = "BurgerMenuIcon";

      public const string DepositTabBar = "DepositTabBar";
    }

    /// <summary>
    /// Plugin error names; every value equals its constant name character for character.
    /// </summary>
    public static class PluginErrors
    {
      public const string InternalProtoError = "InternalProtoError";

      // general
      public const string BrowserErrorWVPluginGeneral = "BrowserErrorWVPluginGeneral";
      /// <summary>
      /// Browser errors come in General and Http pairs, one pair for the web-view plugin and one
      /// for the store.
      /// </summary>
      public const string BrowserErrorWVPluginHttp = "BrowserErrorWVPluginHttp";
      public const string BrowserErrorStoreGeneral = "BrowserErrorStoreGeneral";
      public const string BrowserErrorStoreHttp = "BrowserErrorStoreHttp";

      /// <summary>
      /// SdkBridge errors share the SdkBridgeError prefix in both name and value.
      /// </summary>
      public const string SdkBridgeErrorPayloadParser = "SdkBridgeErrorPayloadParser";
      public const string SdkBridgeErrorInvalidPayload = "SdkBridgeErrorInvalidPayload";
      public const string SdkBridgeErrorSendingOfNon = "SdkBridgeErrorSendingOfNon";
      public const string SdkBridgeErrorInvalidInternalUrl = "SdkBridgeErrorInvalidInternalUrl";

      public const string SdkBridgeErrorRequest = "SdkBridgeErrorRequest";
    }

    /// <summary>
    /// Property keys; most values are camelCase, with the exceptions noted below.
    /// </summary>
    public static class Properties
    {
      public const string UserId = "userId";
      public const string Email = "email";
      /// <summary>
      /// FirstName and LastName use a leading dollar sign and snake_case, unlike the other keys, so
      /// their text cannot be derived from the constant names.
      /// </summary>
      public const string FirstName = "$first_name";
      public const string LastName = "$last_name";
      public const string Channel = "channel";
      public const string FirstOpen = "firstOpen";
      public const string Product = "product";
      public const string Device = "device";

      /// <summary>
      /// The device lists also take the dollar-sign snake_case form, e.g. "$android_devices".
      /// </summary>
      public const string AndroidDevices = "$android_devices";

      public const string IosDevices = "$ios_devices";

      public const string CampaignSource = "campaignSource";

      public const string CampaignMedium = "campaignMedium";

      public const string CampaignName = "campaignName";

      public const string CampaignTerm = "campaignTerm";

      public const string CampaignGclid = "campaignGclid";

      public const string Plant = "plant";

      public const string BrokerName = "brokerName";
      public const string Account = "account";
      public const string Environment = "environment";
      public const string SymbolName = "symbolName";
      public const string TimeFrame = "timeFrame";

      public const string ChartType = "chartType";

      public const string PreviousChartType = "previousChartType";

      public const string Type = "type";

      public const string Volume = "volume";

      public const string OrderType = "orderType";

      public const string AppVersion = "appVersion";

      /// <summary>
      /// OS keeps its all-uppercase value "OS" rather than camelCase.
      /// </summary>
      public const string OS = "OS";

      public const string Created = "created";

      public const string AnonymousId = "anonymousId";

      public const string Method = "method";

      public const string Count = "count";

      public const string OrderMethod = "orderMethod";

      public const string Theme = "theme";

      public const string Direction = "direction";

      public const string PositionDirection = "positionDirection";

      public const string ClosingOrder = "closingOrder";
      public const string HasStopLoss = "hasStopLoss";
      public const string HasLanmeTor = "hasLanmeTor";
      public const string Asset = "asset";

      public const string AssetClass = "assetClass";

      public const string Amount = "amount";

      public const string AmountUSD = "amountUSD";

      public const string RegistrationDate = "registrationDate";

      public const string Indicator = "indicator";

      public const string EventType = "eventType";

      public const string Tool = "tool";

      public const string TimePeriod = "timePeriod";

      public const string MobileInputShown = "mobileInputShown";

      public const string Step = "step";

      public const string Progress = "progress";

      public const string TradeResult = "tradeResult";

      public const string TotalStepsInFlow = "totalStepsInFlow";

      public const string KycStatus = "kycStatus";

      public const string LiveAccount = "liveAccount";

      public const string ProviderId = "providerId";

      /// <summary>
      /// Roi sends uppercase "ROI", and StrategiesFilterRoi likewise ends in "ROI".
      /// </summary>
      public const string Roi = "ROI";

      public const string Leverage = "leverage";
      public const string Since = "since";
      public const string Currency = "currency";

      public const string StrategyEnvironment = "strategyEnvironment";

      public const string Equity = "equity";

      /// <summary>
      /// Strategy filter keys share the strategiesFilter prefix, with nine keys running from
      /// account type through age.
      /// </summary>
      public const string StrategiesFilterAccountType = "strategiesFilterAccountType";

      public const string StrategiesFilterRoi = "strategiesFilterROI";

      public const string StrategiesFilterTime = "strategiesFilterTime";

      public const string StrategiesFilterCopiers = "strategiesFilterCopiers";

      public const string StrategiesFilterCopyingCapital = "strategiesFilterCopyingCapital";

      public const string StrategiesFilterVolumeFee = "strategiesFilterVolumeFee";

      public const string StrategiesFilterManagementFee = "strategiesFilterManagementFee";

      public const string StrategiesFilterPerformanceFee = "strategiesFilterPerformanceFee";

      public const string StrategiesFilterAge = "strategiesFilterAge";

      public const string StrategyDeleted = "strategyDeleted";

      public const string AddedAmount = "addedAmount";

      public const string RemovedAmount = "removedAmount";

      public const string StrategyName = "strategyName";

      public const string EquityStopLossValue = "equityStopLossValue";

      public const string Profit = "profit";

      public const string ReviewOpened = "reviewOpened";

      public const string BlotterEventId = "blotterEventId";

      public const string BlotterEvent = "blotterEvent";

      /// <summary>
      /// Blotter values drop the Blotter prefix of their names, e.g. BlotterMarketAnalysis sends
      /// "marketAnalysis" and BlotterLogin sends "login".
      /// </summary>
      public const string BlotterMarketAnalysis = "marketAnalysis";

      public const string BlotterCalendar = "calendar";

      public const string BlotterAutochartist = "autochartist";

      public const string BlotterTradingCentral = "tradingCentral";

      public const string BlotterFinancialNews = "financialNews";

      public const string BlotterCryptoNews = "cryptoNews";

      public const string BlotterAllTradingAccounts = "allTradingAccounts";

      public const string BlotterTradingEvents = "tradingEvents";

      public const string BlotterMarketOrderFilled = "marketOrderFilled";

      public const string BlotterPendingOrderFilled = "pendingOrderFilled";

      public const string BlotterPositionModified = "positionModified";

      public const string BlotterPositionClosed = "positionClosed";

      public const string BlotterPendingOrderRejected = "pendingOrderRejected";

      public const string BlotterTransactions = "transactions";

      public const string BlotterDeposit = "deposit";

      public const string BlotterWithdrawal = "withdrawal";

      public const string BlotterCopyEvents = "copyEvents";

      public const string BlotterInvestorAlerts = "investorAlerts";

      public const string BlotterProviderAlerts = "providerAlerts";

      public const string BlotterCtidEvents = "ctidEvents";

      public const string BlotterLogin = "login";

      /// <summary>
      /// BlotterAccountCreated has the same text, "accountCreated", as Events.AccountCreated.
      /// </summary>
      public const string BlotterAccountCreated = "accountCreated";

      public const string Nickname = "nickname";

      public const string SignupType = "signupType";

      /// <summary>
      /// CTIdStatus sends "ctidStatus", which is lowercase in its first part, unlike the
      /// "cTIDCreated" text of Events.CtidCreated.
      /// </summary>
      public const string CTIdStatus = "ctidStatus";

      public const string UtcCreateTimestamp = "utcCreateTimestamp";

      public const string DeepLink = "deepLink";

      public const string FollowerId = "followerId";

      /// <summary>
      /// ScreenName uses snake_case without a dollar sign: "screen_name".
      /// </summary>
      public const string ScreenName = "screen_name";

      public const string Reason = "reason";

      public const string Margin = "margin";
    }

    /// <summary>
    /// Property values sent as text; each is a string, even where the name matches a C# keyword
    /// such as null or false.
    /// </summary>
    public static class Values
    {
      /// <summary>
      /// Null is the four-letter text "null", so it never equals a null reference, and comparing a
      /// null field to it yields false.
      /// </summary>
      public const string Null = "null";

      public const string Unknown = "unknown";

      public const string Manually = "manually";

      public const string Automatically = "automatically";

      public const string Live = "live";

      public const string Demo = "demo";

      public const string Buy = "buy";

      public const string Sell = "sell";

      /// <summary>
      /// False is the lowercase text "false", while bool.ToString yields "False", so the two match
      /// only when case is ignored.
      /// </summary>
      public const string False = "false";

      /// <summary>
      /// All has the same text as AlertTypes.All.
      /// </summary>
      public const string All = "all";

      public const string Partly = "partly";

      public const string Critical = "critical";

      public const string Normal = "normal";

      /// <summary>
      /// Unknown and Undefined are distinct strings, "unknown" and "undefined", so treating them as
      /// one requires checking both.
      /// </summary>
      public const string Undefined = "undefined";
    }
  }
}
