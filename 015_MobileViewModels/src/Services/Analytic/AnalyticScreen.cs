/*
 * Collects screen identifier strings as constants, one for each screen, dialog, tab or bottom
 * sheet. Values are either literals or nameof of the constant itself, so most equal their member
 * names. Exactly four literals differ from their names, and those are the ones to check when
 * matching strings. Every value shown is distinct; a duplicate would make two screens
 * indistinguishable by value.
 */
namespace Mobile.ViewModels.Services.Analytic;

/// <summary>
/// The class is static and holds only const fields. C# copies const values into each assembly that
/// uses them at compile time, so a changed value takes effect elsewhere only after those assemblies
/// are rebuilt.
/// </summary>
public static class AnalyticScreen
{
    /// <summary>
    /// Identifier of the history filter screen; the sort-by, sorting type and period dialogs for it
    /// are declared separately in the popup region further down.
    /// </summary>
    public const string HistoryFilter = "HistoryFilter";

    public const string FindAndAddSymbols = "FindAndAddSymbols";

    public const string ShowFavoriteChartFramePeriodsDialog = "ShowFavoriteChartFramePeriodsDialog";

    public const string Watchlist = "Watchlist";

    public const string Menu = "Menu";

    public const string Eula = "Eula";

    public const string SymbolOverview = "SymbolOverview";

    public const string FullScreenChart = "FullScreenChart";

    public const string IndicatorList = "IndicatorList";

    public const string Orders = "Orders";

    public const string History = "History";

    public const string Positions = "Positions";

    public const string ClosePositions = "ClosePositions";

    public const string Transactions = "Transactions";

    /// <summary>
    /// Account-opening screens: a demo account and a featured broker live account are tracked under
    /// separate names.
    /// </summary>
    public const string OpenDemoAccount = "OpenDemoAccount";

    public const string OpenFeaturedBrokerLiveAccount = "OpenFeaturedBrokerLiveAccount";

    public const string PriceAlerts = "PriceAlerts";

    public const string SetAlert = "SetAlert";

    public const string LiveChat = "LiveChat";

    /// <summary>
    /// Order entry screens are split by order type, so a market order and each kind of pending
    /// order report different names.
    /// </summary>
    public const string NewMarketOrder = "NewMarketOrder";

    public const string NewPendingStopOrder = "NewPendingStopOrder";

    public const string NewPendingLimitOrder = "NewPendingLimitOrder";

    /// <summary>
    /// ModifyPosition has more specific siblings, Protect and Details here and
    /// ModifyPositionChartTab further down, each with its own value.
    /// </summary>
    public const string ModifyPosition = "ModifyPosition";

    public const string ModifyPositionProtect = "ModifyPositionProtect";

    public const string ModifyPositionDetails = "ModifyPositionDetails";

    public const string MaintenanceMode = "MaintenanceMode";

    public const string PlatformDeactivated = "PlatformDeactivated";

    /// <summary>
    /// The value is StandardMarketDepth, not the member name, so a comparison against the literal
    /// MarketDepth will not match; compare with this constant instead.
    /// </summary>
    public const string MarketDepth = "StandardMarketDepth";

    public const string GeneralSettings = "GeneralSettings";

    public const string AlertsSettings = "AlertsSettings";

    public const string AssetsSettings = "AssetsSettings";

    /// <summary>
    /// One identifier for each period selector kind, kept as a block: range, Renko, tick, standard
    /// and Heikin-Ashi.
    /// </summary>
    public const string PeriodSelectorRange = "PeriodSelectorRange";
    public const string PeriodSelectorRenko = "PeriodSelectorRenko";
    public const string PeriodSelectorTick = "PeriodSelectorTick";
    public const string PeriodSelectorStandard = "PeriodSelectorStandard";
    public const string PeriodSelectorHeikinAshi = "PeriodSelectorHeikinAshi";

    public const string ContactForm = "ContactForm";

    public const string ManageAccounts = "ManageAccounts";

    /// <summary>
    /// DealDetails, CopyPositionDetails and CopyDealDetails are separate values for the plain and
    /// the copy-prefixed detail screens.
    /// </summary>
    public const string DealDetails = "DealDetails";

    public const string CopyPositionDetails = "CopyPositionDetails";

    public const string CopyDealDetails = "CopyDealDetails";

    public const string ChartOptionList = "ChartOptionList";

    /// <summary>
    /// Watchlist and EditWatchList differ in the casing of "list"; string equality in .NET is case
    /// sensitive by default, so keep each spelling exactly.
    /// </summary>
    public const string EditWatchList = "EditWatchList";

    public const string EmailStatements = "EmailStatements";

    public const string ModifyPendingOrder = "ModifyPendingOrder";

    /// <summary>
    /// Login and SignUp are the generic names; the prefixed constants around them are separate
    /// values for their own login, password reset and account creation screens.
    /// </summary>
    public const string Login = "Login";

    public const string ElronexLogin = "ElronexLogin";

    public const string ElronexResetPassword = "ElronexResetPassword";

    public const string SignUp = "SignUp";

    public const string ElronexCreateAccount = "ElronexCreateAccount";

    public const string QuickTradeSettings = "QuickTradeSettings";

    public const string QuickDeposit = "QuickDeposit";

    public const string FindAndAddIndicator = "FindAndAddIndicator";

    /// <summary>
    /// QuickDeposit, EmbeddedDeposit and EmbeddedWithdrawal are separate names; DepositTabViewModel
    /// and WithdrawalTab further down are different values again.
    /// </summary>
    public const string EmbeddedDeposit = "EmbeddedDeposit";

    public const string EmbeddedWithdrawal = "EmbeddedWithdrawal";

    public const string Copying = "Copying";

    /// <summary>
    /// The value StrategyProviders drops the Filtered prefix of the member name; compare with this
    /// constant, not with a string built from the name.
    /// </summary>
    public const string FilteredStrategyProviders = "StrategyProviders";

    public const string FavoriteStrategyProviders = "FavoriteStrategyProviders";

    public const string StrategyProvidersFilter = "StrategyProvidersFilter";

    public const string StrategyProviderOverview = "StrategyProviderOverview";

    public const string StrategyProviderDescription = "StrategyProviderDescription";

    public const string CopyPositions = "CopyPositions";

    public const string StrategyProviderHistory = "StrategyProviderHistory";

    public const string FollowerPerformance = "FollowerPerformance";

    public const string BecomeStrategyProvider = "BecomeStrategyProvider";

    /// <summary>
    /// StartCopying, StopCopying, AddFunds, RemoveFunds and RestartCopying each have their own
    /// value; StartCopyingWarning, declared later, is separate from StartCopying.
    /// </summary>
    public const string StartCopying = "StartCopying";

    public const string StopCopying = "StopCopying";

    public const string AddFunds = "AddFunds";

    public const string RemoveFunds = "RemoveFunds";

    public const string RestartCopying = "RestartCopying";

    public const string PartnerHistory = "PartnerHistory";

    public const string SetEquityStopLoss = "SetEquityStopLoss";

    public const string Browser = "Browser";

    public const string NewsTimeline = "NewsTimeline";

    public const string NewsDetails = "NewsDetails";

    /// <summary>
    /// Test tool screens; more test tool identifiers for memory traffic and startup performance
    /// appear near the end of the class.
    /// </summary>
    public const string ReproduceIssuesTestTool = "ReproduceIssuesTestTool";

    public const string UiTweakTestTool = "UiTweakTestTool";

    public const string EditNotification = "EditNotification";

    public const string EditDailyAccountStatusNotification = "EditDailyAccountStatusNotification";

    public const string EditEmailStatementSetting = "EditEmailStatementSetting";

    public const string AutochartistDetails = "AutochartistDetails";

    public const string PickerView = "PickerView";

    public const string TargetDetails = "TargetDetails";

    /// <summary>
    /// Unlike most values, this one keeps the ViewModel suffix, as do DepositTabViewModel and
    /// ModalConfirmationWithDoNotAskDialogViewModel; the string is exactly the member name.
    /// </summary>
    public const string TargetSettingsViewModel = "TargetSettingsViewModel";

    public const string Bonuses = "Bonuses";

    public const string SolsatoLogin = "SolsatoLogin";

    public const string SolsatoSignUp = "SolsatoSignUp";

    public const string CustomColorPicker = "CustomColorPicker";

    public const string AffectedSymbols = "AffectedSymbols";

    public const string PromptReview = "PromptReview";

    public const string FilterEvents = "FilterEvents";

    public const string BlotterApp = "BlotterApp";

    public const string DepositTabViewModel = "DepositTabViewModel";

    public const string AutochartistSymbolAliases = "AutochartistSymbolAliases";

    /// <summary>
    /// From here on, values are written as nameof of the constant itself, so renaming such a
    /// constant also changes the string it yields.
    /// </summary>
    public const string TradingCentralSymbolAliases = nameof(TradingCentralSymbolAliases);

    public const string SelectLanguageDialog = nameof(SelectLanguageDialog);

    public const string CopyHelp = nameof(CopyHelp);

    /// <summary>
    /// Modal and modeless confirmation dialogs report different names, and
    /// ModalConfirmationWithDoNotAskDialogViewModel in the popup region is a third value.
    /// </summary>
    public const string ModalConfirmationDialog = nameof(ModalConfirmationDialog);

    public const string ModelessConfirmationDialog = nameof(ModelessConfirmationDialog);

    public const string StrategyProvidersSortingDialog = nameof(StrategyProvidersSortingDialog);

    public const string TradingAccounts = nameof(TradingAccounts);

    public const string ForgotPassword = nameof(ForgotPassword);

    public const string CreateFirstAccount = nameof(CreateFirstAccount);

    public const string ChartTutorialDialog = nameof(ChartTutorialDialog);

    public const string ChartTutorialConfirmationDialog = nameof(ChartTutorialConfirmationDialog);

    public const string SelectFollowerDialog = nameof(SelectFollowerDialog);

    public const string BrokerNews = nameof(BrokerNews);

    public const string BrokerIsSuspendedDialog = nameof(BrokerIsSuspendedDialog);

    public const string ShareAccountDialog = nameof(ShareAccountDialog);

    public const string CreateCrossBrokerAccount = nameof(CreateCrossBrokerAccount);

    public const string BlotterBrokerMessages = nameof(BlotterBrokerMessages);

    public const string ChartDrawingSetUpSwitcherDialog = nameof(ChartDrawingSetUpSwitcherDialog);

    public const string DrawingLevelsList = nameof(DrawingLevelsList);

    public const string OAuthLogin = nameof(OAuthLogin);
    
    public const string StartCopyingWarning = nameof(StartCopyingWarning);
    
    public const string AlgoApp = nameof(AlgoApp);
    
    public const string AppleHiddenEmailWarning = nameof(AppleHiddenEmailWarning);

    /// <summary>
    /// The not-allowed, denied and disabled location cases each have their own constant; the latter
    /// two are declared further down.
    /// </summary>
    public const string NotAllowedInLocationDialog = nameof(NotAllowedInLocationDialog);

    /// <summary>
    /// Invite screens: the invite app, its link, settings, partner and invited traders are tracked
    /// separately, and ReferralShareLink and ReferTab are further values.
    /// </summary>
    public const string InviteApp = nameof(InviteApp);

    public const string FollowUs = nameof(FollowUs);

    public const string InviteLink = nameof(InviteLink);

    public const string InviteSettings = nameof(InviteSettings);

    public const string InvitePartner = nameof(InvitePartner);

    public const string InvitedTraders = nameof(InvitedTraders);

    public const string SponsorProducts = nameof(SponsorProducts);

    public const string Chart = nameof(Chart);

    public const string DeniedLocationDialog = nameof(DeniedLocationDialog);

    public const string DisabledLocationDialog = nameof(DisabledLocationDialog);

    public const string WhatsNew = nameof(WhatsNew);

    public const string InternetDisconnectedErrorScreen = nameof(InternetDisconnectedErrorScreen);

    public const string BrokerSiteIsNotAvailableErrorScreen = nameof(BrokerSiteIsNotAvailableErrorScreen);

    /// <summary>
    /// Plugin-related identifiers: ManagePlugins here, and below it the bottom sheets for a plugin,
    /// its settings, its info and reordering, plus StoreBottomSheet.
    /// </summary>
    public const string ManagePlugins = nameof(ManagePlugins);

    public const string ChartSettingsBottomSheet = nameof(ChartSettingsBottomSheet);

    public const string WithdrawalTab = nameof(WithdrawalTab);

    /// <summary>
    /// Memory and performance diagnostics screens; the test tool tabs for them are declared just
    /// before TestTools.
    /// </summary>
    public const string MemoryTrafficAllocationDetails = nameof(MemoryTrafficAllocationDetails);

    public const string MemoryReport = nameof(MemoryReport);

    public const string PerformanceMeasureDetails = nameof(PerformanceMeasureDetails);

    public const string ReferralShareLink = nameof(ReferralShareLink);

    public const string SimpleShare = nameof(SimpleShare);

    public const string ModifyPositionChartTab = nameof(ModifyPositionChartTab);

    public const string DownloadCharts = nameof(DownloadCharts);
    
    public const string PluginBottomSheet = nameof(PluginBottomSheet);

    public const string PluginSettingsBottomSheet = nameof(PluginSettingsBottomSheet);

    public const string PluginInfoBottomSheet = nameof(PluginInfoBottomSheet);

    public const string PluginReorderBottomSheet = nameof(PluginReorderBottomSheet);

    public const string ChartTutorialSlide = nameof(ChartTutorialSlide);

    public const string DrawingCollection = nameof(DrawingCollection);
    
    public const string StoreBottomSheet = nameof(StoreBottomSheet);
    
    public const string ChartColorSettingsTab = nameof(ChartColorSettingsTab);

    public const string ChartColorsBottomSheet = nameof(ChartColorsBottomSheet);

    public const string SingleChoiceItemsDialog = nameof(SingleChoiceItemsDialog);

    public const string TextInputDialog = nameof(TextInputDialog);

    public const string ReferTab = nameof(ReferTab);

    public const string ReferralCollection = nameof(ReferralCollection);

    public const string PartnerTransactionCollection = nameof(PartnerTransactionCollection);

    /// <summary>
    /// Tab identifiers for the memory traffic report test tool; the long second name is wrapped
    /// onto the next line but is still a single nameof.
    /// </summary>
    public const string MemoryTrafficReportTestToolAllocationsTab = nameof(MemoryTrafficReportTestToolAllocationsTab);
    public const string MemoryTrafficReportTestToolUnboundViewModelsTab =
        nameof(MemoryTrafficReportTestToolUnboundViewModelsTab);
    
    /// <summary>
    /// The startup performance test tool and its full log tab are separate values.
    /// </summary>
    public const string StartupPerformanceTestTool = nameof(StartupPerformanceTestTool);
    public const string StartupPerformanceTestToolFullLogTab = nameof(StartupPerformanceTestToolFullLogTab);
    
    public const string TestTools = nameof(TestTools);

    /// <summary>
    /// DroidChatAttachmentSourcePicker and TouchChatAttachmentSourcePicker, the latter in the popup
    /// region, are two distinct values for the chat attachment source picker.
    /// </summary>
    public const string DroidChatAttachmentSourcePicker = nameof(DroidChatAttachmentSourcePicker);

    #region Popup settings

    /// <summary>
    /// The popup settings region groups dialog identifiers; a region only folds source in the
    /// editor and changes nothing at run time. Onboarding and BrokerSelection at its end are
    /// declared here too.
    /// </summary>
    public const string HistoryFilterSortByDialog = nameof(HistoryFilterSortByDialog);

    public const string HistoryFilterSortingTypeDialog = nameof(HistoryFilterSortingTypeDialog);

    public const string HistoryFilterPeriodDialog = nameof(HistoryFilterPeriodDialog);

    /// <summary>
    /// The copy history filter dialogs mirror the three history filter dialogs above with their own
    /// values; note SortTypeDialog here versus SortingTypeDialog in the plain history set.
    /// </summary>
    public const string CopyHistoryFilterSortByDialog = nameof(CopyHistoryFilterSortByDialog);

    public const string CopyHistoryFilterSortTypeDialog = nameof(CopyHistoryFilterSortTypeDialog);

    public const string CopyHistoryFilterPeriodDialog = nameof(CopyHistoryFilterPeriodDialog);

    /// <summary>
    /// Each strategy provider filter field has its own dialog identifier: account type, strategy
    /// age, ROI percent, ROI period, followers count and funds in management.
    /// </summary>
    public const string StrategyProvidersFilterAccountTypeDialog = nameof(StrategyProvidersFilterAccountTypeDialog);

    public const string StrategyProvidersFilterStrategyAgeDialog = nameof(StrategyProvidersFilterStrategyAgeDialog);

    public const string StrategyProvidersFilterRoiPercentDialog = nameof(StrategyProvidersFilterRoiPercentDialog);

    public const string StrategyProvidersFilterRoiPeriodDialog = nameof(StrategyProvidersFilterRoiPeriodDialog);

    public const string StrategyProvidersFilterFollowersCountDialog =
        nameof(StrategyProvidersFilterFollowersCountDialog);

    public const string StrategyProvidersFilterFundsInManagementDialog =
        nameof(StrategyProvidersFilterFundsInManagementDialog);

    /// <summary>
    /// Trade statistic period dialogs exist separately for the follower and the strategy provider
    /// views.
    /// </summary>
    public const string FollowerTradeStatisticPeriodDialog = nameof(FollowerTradeStatisticPeriodDialog);

    public const string StrategyProviderTradeStatisticPeriodDialog =
        nameof(StrategyProviderTradeStatisticPeriodDialog);

    /// <summary>
    /// The magnet type selector and the magnet type option dialog are two separate values.
    /// </summary>
    public const string MagnetTypeSelectorDialog = nameof(MagnetTypeSelectorDialog);

    public const string MagnetTypeOptionDialog = nameof(MagnetTypeOptionDialog);

    public const string NewsFilterDialog = nameof(NewsFilterDialog);

    /// <summary>
    /// The value is DrawingTypeDialog, without the Select prefix, so it does not equal
    /// nameof(SelectDrawingTypeDialog).
    /// </summary>
    public const string SelectDrawingTypeDialog = "DrawingTypeDialog";

    public const string TouchChatAttachmentSourcePicker = nameof(TouchChatAttachmentSourcePicker);

    /// <summary>
    /// The value is CreateAccountActionDialog, which differs from the member name; code matching on
    /// names must use this constant.
    /// </summary>
    public const string OpenAccountActionDialog = "CreateAccountActionDialog";

    public const string ManageSymbolInWatchlistDialog = nameof(ManageSymbolInWatchlistDialog);

    public const string FollowersFilterToolbarDialog = nameof(FollowersFilterToolbarDialog);

    public const string ModalConfirmationWithDoNotAskDialogViewModel = nameof(ModalConfirmationWithDoNotAskDialogViewModel);

    public const string Onboarding = nameof(Onboarding);

    public const string BrokerSelection = nameof(BrokerSelection);
    #endregion

}
