namespace Mobile.LocalizedStrings {
    
    public partial class MobileStrings {
        
        public static string DealMapChartTooltip {
            get {
                return ResourceManager.GetString("DealMapChartTooltip", resourceCulture);
            }
        }
        
        public static string BoundByEULA {
            get {
                return ResourceManager.GetString("BoundByEULA", resourceCulture);
            }
        }
        
        public static string EndUserLicenseAgreementForCTraderInSentence {
            get {
                return ResourceManager.GetString("EndUserLicenseAgreementForCTraderInSentence", resourceCulture);
            }
        }
        
        public static string FollowerCreationDisclaimer_4 {
            get {
                return ResourceManager.GetString("FollowerCreationDisclaimer_4", resourceCulture);
            }
        }
        
        public static string UserSelector_Reconnecting {
            get {
                return ResourceManager.GetString("UserSelector_Reconnecting", resourceCulture);
            }
        }
        
        public static string ReconnectingSymbolMessage {
            get {
                return ResourceManager.GetString("ReconnectingSymbolMessage", resourceCulture);
            }
        }
        
        public static string ReconnectedTitle {
            get {
                return ResourceManager.GetString("ReconnectedTitle", resourceCulture);
            }
        }
        
        public static string ReconnectedSymbolMessage {
            get {
                return ResourceManager.GetString("ReconnectedSymbolMessage", resourceCulture);
            }
        }
        
        public static string BidDeal {
            get {
                return ResourceManager.GetString("BidDeal", resourceCulture);
            }
        }
        
        public static string AskDeal {
            get {
                return ResourceManager.GetString("AskDeal", resourceCulture);
            }
        }
        
        public static string AmountToInvest_0 {
            get {
                return ResourceManager.GetString("AmountToInvest_0", resourceCulture);
            }
        }
        
        public static string AmountToAdd_0 {
            get {
                return ResourceManager.GetString("AmountToAdd_0", resourceCulture);
            }
        }
        
        public static string AmountToRemove_0 {
            get {
                return ResourceManager.GetString("AmountToRemove_0", resourceCulture);
            }
        }
        
        public static string DepositAppTitle {
            get {
                return ResourceManager.GetString("DepositAppTitle", resourceCulture);
            }
        }
        
        public static string WithdrawalAppTitle {
            get {
                return ResourceManager.GetString("WithdrawalAppTitle", resourceCulture);
            }
        }
        
        public static string Panel {
            get {
                return ResourceManager.GetString("Panel", resourceCulture);
            }
        }
        
        public static string OnChart {
            get {
                return ResourceManager.GetString("OnChart", resourceCulture);
            }
        }
        
        public static string CreateNewPanel {
            get {
                return ResourceManager.GetString("CreateNewPanel", resourceCulture);
            }
        }
        
        public static string MinInvWithColon {
            get {
                return ResourceManager.GetString("MinInvWithColon", resourceCulture);
            }
        }
        
        public static string InviteAppName {
            get {
                return ResourceManager.GetString("InviteAppName", resourceCulture);
            }
        }
        
        public static string FollowUs {
            get {
                return ResourceManager.GetString("FollowUs", resourceCulture);
            }
        }
        
        public static string Facebook {
            get {
                return ResourceManager.GetString("Facebook", resourceCulture);
            }
        }
        
        public static string Twitter {
            get {
                return ResourceManager.GetString("Twitter", resourceCulture);
            }
        }
        
        public static string Telegram {
            get {
                return ResourceManager.GetString("Telegram", resourceCulture);
            }
        }
        
        public static string LinkedIn {
            get {
                return ResourceManager.GetString("LinkedIn", resourceCulture);
            }
        }
        
        public static string Instagram {
            get {
                return ResourceManager.GetString("Instagram", resourceCulture);
            }
        }
        
        public static string TradeTriggerSide {
            get {
                return ResourceManager.GetString("TradeTriggerSide", resourceCulture);
            }
        }
        
        public static string ChooseDrawingMode {
            get {
                return ResourceManager.GetString("ChooseDrawingMode", resourceCulture);
            }
        }
        
        public static string Profile {
            get {
                return ResourceManager.GetString("Profile", resourceCulture);
            }
        }
        
        public static string cTraderInvite {
            get {
                return ResourceManager.GetString("cTraderInvite", resourceCulture);
            }
        }
        
        public static string ShareYourInviteLinkText1_3 {
            get {
                return ResourceManager.GetString("ShareYourInviteLinkText1_3", resourceCulture);
            }
        }
        
        public static string ShareYourInviteLinkText2_3 {
            get {
                return ResourceManager.GetString("ShareYourInviteLinkText2_3", resourceCulture);
            }
        }
        
        public static string ShareYourInviteLinkText3_3 {
            get {
                return ResourceManager.GetString("ShareYourInviteLinkText3_3", resourceCulture);
            }
        }
        
        public static string InviteLinkShort {
            get {
                return ResourceManager.GetString("InviteLinkShort", resourceCulture);
            }
        }
        
        public static string PartnerInviteTabName {
            get {
                return ResourceManager.GetString("PartnerInviteTabName", resourceCulture);
            }
        }
        
        public static string Settings_ShowBalancePanel {
            get {
                return ResourceManager.GetString("Settings_ShowBalancePanel", resourceCulture);
            }
        }
        
        public static string ErrorReloginContactBroker {
            get {
                return ResourceManager.GetString("ErrorReloginContactBroker", resourceCulture);
            }
        }
        
        public static string KeepUsingButton {
            get {
                return ResourceManager.GetString("KeepUsingButton", resourceCulture);
            }
        }
        
        public static string LogInAgainButton {
            get {
                return ResourceManager.GetString("LogInAgainButton", resourceCulture);
            }
        }
        
        public static string InvitedTradersTitle {
            get {
                return ResourceManager.GetString("InvitedTradersTitle", resourceCulture);
            }
        }
        
        public static string AuthorizationError {
            get {
                return ResourceManager.GetString("AuthorizationError", resourceCulture);
            }
        }
        
        public static string SetYourEmailText {
            get {
                return ResourceManager.GetString("SetYourEmailText", resourceCulture);
            }
        }
        
        public static string HubAuthentication_cTrader_ID {
            get {
                return ResourceManager.GetString("HubAuthentication_cTrader_ID", resourceCulture);
            }
        }
        
        public static string ConfirmationRequiredTitle {
            get {
                return ResourceManager.GetString("ConfirmationRequiredTitle", resourceCulture);
            }
        }
        
        public static string ConfirmEmail_0_ToSelectText {
            get {
                return ResourceManager.GetString("ConfirmEmail_0_ToSelectText", resourceCulture);
            }
        }
        
        public static string ConfirmEmail_0_ToManageText {
            get {
                return ResourceManager.GetString("ConfirmEmail_0_ToManageText", resourceCulture);
            }
        }
        
        public static string SendConfirmationLinkAgainToInteractWithStrategiesText {
            get {
                return ResourceManager.GetString("SendConfirmationLinkAgainToInteractWithStrategiesText", resourceCulture);
            }
        }
        
        public static string ToUsecTraderOpenTradingAccount {
            get {
                return ResourceManager.GetString("ToUsecTraderOpenTradingAccount", resourceCulture);
            }
        }
        
        public static string HiddenEmailNotAllowedText {
            get {
                return ResourceManager.GetString("HiddenEmailNotAllowedText", resourceCulture);
            }
        }
        
        public static string Stream {
            get {
                return ResourceManager.GetString("Stream", resourceCulture);
            }
        }
        
        public static string InviteLinksHeader {
            get {
                return ResourceManager.GetString("InviteLinksHeader", resourceCulture);
            }
        }
        
        public static string HelpCenter {
            get {
                return ResourceManager.GetString("HelpCenter", resourceCulture);
            }
        }
        
        public static string HiddenEmailRibbonText {
            get {
                return ResourceManager.GetString("HiddenEmailRibbonText", resourceCulture);
            }
        }
        
        public static string Warning {
            get {
                return ResourceManager.GetString("Warning", resourceCulture);
            }
        }
        
        public static string HideMyEmailforcTraderIDDetectedText {
            get {
                return ResourceManager.GetString("HideMyEmailforcTraderIDDetectedText", resourceCulture);
            }
        }
        
        public static string HideMyEmailIssuesText {
            get {
                return ResourceManager.GetString("HideMyEmailIssuesText", resourceCulture);
            }
        }
        
        public static string Generic_Warning {
            get {
                return ResourceManager.GetString("Generic_Warning", resourceCulture);
            }
        }
        
        public static string BrokerNotAllowedInLocation {
            get {
                return ResourceManager.GetString("BrokerNotAllowedInLocation", resourceCulture);
            }
        }
        
        public static string More {
            get {
                return ResourceManager.GetString("More", resourceCulture);
            }
        }
        
        public static string PlatformDeactivated {
            get {
                return ResourceManager.GetString("PlatformDeactivated", resourceCulture);
            }
        }
        
        public static string PlatformDeactivatedForBroker_0 {
            get {
                return ResourceManager.GetString("PlatformDeactivatedForBroker_0", resourceCulture);
            }
        }
        
        public static string ContactBrokerColon_0 {
            get {
                return ResourceManager.GetString("ContactBrokerColon_0", resourceCulture);
            }
        }
        
        public static string ContactDeveloperButton {
            get {
                return ResourceManager.GetString("ContactDeveloperButton", resourceCulture);
            }
        }
        
        public static string NotFinancialAdviserDisclaimer {
            get {
                return ResourceManager.GetString("NotFinancialAdviserDisclaimer", resourceCulture);
            }
        }
        
        public static string DataConsentCheckboxLabel {
            get {
                return ResourceManager.GetString("DataConsentCheckboxLabel", resourceCulture);
            }
        }
        
        public static string PrivacyPolicy {
            get {
                return ResourceManager.GetString("PrivacyPolicy", resourceCulture);
            }
        }
        
        public static string ContactUsTitle {
            get {
                return ResourceManager.GetString("ContactUsTitle", resourceCulture);
            }
        }
        
        public static string MessageSent {
            get {
                return ResourceManager.GetString("MessageSent", resourceCulture);
            }
        }
        
        public static string Charts {
            get {
                return ResourceManager.GetString("Charts", resourceCulture);
            }
        }
        
        public static string AppRequiresAccessToLocation {
            get {
                return ResourceManager.GetString("AppRequiresAccessToLocation", resourceCulture);
            }
        }
        
        public static string AppRequiresEnabledLocationServices {
            get {
                return ResourceManager.GetString("AppRequiresEnabledLocationServices", resourceCulture);
            }
        }
        
        public static string cTraderAlgoHelp {
            get {
                return ResourceManager.GetString("cTraderAlgoHelp", resourceCulture);
            }
        }
        
        public static string cBot {
            get {
                return ResourceManager.GetString("cBot", resourceCulture);
            }
        }
        
        public static string Indicator {
            get {
                return ResourceManager.GetString("Indicator", resourceCulture);
            }
        }
        
        public static string Plugin {
            get {
                return ResourceManager.GetString("Plugin", resourceCulture);
            }
        }
        
        public static string WorkspaceOneDefault {
            get {
                return ResourceManager.GetString("WorkspaceOneDefault", resourceCulture);
            }
        }
        
        public static string MobileWorkspace {
            get {
                return ResourceManager.GetString("MobileWorkspace", resourceCulture);
            }
        }
        
        public static string FindSymbolWindowTitle {
            get {
                return ResourceManager.GetString("FindSymbolWindowTitle", resourceCulture);
            }
        }
        
        public static string LanmeTorLevelShouldBeGreaterThanBid {
            get {
                return ResourceManager.GetString("LanmeTorLevelShouldBeGreaterThanBid", resourceCulture);
            }
        }
        
        public static string LanmeTorLevelShouldBeLowerThanAsk {
            get {
                return ResourceManager.GetString("LanmeTorLevelShouldBeLowerThanAsk", resourceCulture);
            }
        }
        
        public static string EmptyStateBasic {
            get {
                return ResourceManager.GetString("EmptyStateBasic", resourceCulture);
            }
        }
        
        public static string TapButtonToCreateOrder {
            get {
                return ResourceManager.GetString("TapButtonToCreateOrder", resourceCulture);
            }
        }
        
        public static string TapButtonToOpenPosition {
            get {
                return ResourceManager.GetString("TapButtonToOpenPosition", resourceCulture);
            }
        }
        
        public static string TapButtonToCreatePriceAlert {
            get {
                return ResourceManager.GetString("TapButtonToCreatePriceAlert", resourceCulture);
            }
        }
        
        public static string GoToTabToChooseStrategy {
            get {
                return ResourceManager.GetString("GoToTabToChooseStrategy", resourceCulture);
            }
        }
        
        public static string AddChart {
            get {
                return ResourceManager.GetString("AddChart", resourceCulture);
            }
        }
        
        public static string DeletingWorkspaceTitle {
            get {
                return ResourceManager.GetString("DeletingWorkspaceTitle", resourceCulture);
            }
        }
        
        public static string DeletingWorkspaceQuestion {
            get {
                return ResourceManager.GetString("DeletingWorkspaceQuestion", resourceCulture);
            }
        }
        
        public static string NewMarketOrderView_MarketRangeDisabledCheckBoxToolTip {
            get {
                return ResourceManager.GetString("NewMarketOrderView_MarketRangeDisabledCheckBoxToolTip", resourceCulture);
            }
        }
        
        public static string DailyEquityTitle {
            get {
                return ResourceManager.GetString("DailyEquityTitle", resourceCulture);
            }
        }
        
        public static string DailyEquityText {
            get {
                return ResourceManager.GetString("DailyEquityText", resourceCulture);
            }
        }
        
        public static string CannotCreateLiveAccountContactBroker {
            get {
                return ResourceManager.GetString("CannotCreateLiveAccountContactBroker", resourceCulture);
            }
        }
        
        public static string DotNetFourFilesCannotBeUploadedtoCloud {
            get {
                return ResourceManager.GetString("DotNetFourFilesCannotBeUploadedtoCloud", resourceCulture);
            }
        }
        
        public static string AlgoFileCannotBeOpenedContactProvider {
            get {
                return ResourceManager.GetString("AlgoFileCannotBeOpenedContactProvider", resourceCulture);
            }
        }
        
        public static string MainChartPinnedTooltip {
            get {
                return ResourceManager.GetString("MainChartPinnedTooltip", resourceCulture);
            }
        }
        
        public static string MainChartUnpinnedTooltip {
            get {
                return ResourceManager.GetString("MainChartUnpinnedTooltip", resourceCulture);
            }
        }
        
        public static string MainWindow_Whats_New {
            get {
                return ResourceManager.GetString("MainWindow_Whats_New", resourceCulture);
            }
        }
        
        public static string WN_5_0_AlgoTrading_Title {
            get {
                return ResourceManager.GetString("WN_5_0_AlgoTrading_Title", resourceCulture);
            }
        }
        
        public static string WN_5_0_AlgoTrading_Text {
            get {
                return ResourceManager.GetString("WN_5_0_AlgoTrading_Text", resourceCulture);
            }
        }
        
        public static string WN_5_0_OverlayIndicators_Title {
            get {
                return ResourceManager.GetString("WN_5_0_OverlayIndicators_Title", resourceCulture);
            }
        }
        
        public static string WN_5_0_OverlayIndicators_Text {
            get {
                return ResourceManager.GetString("WN_5_0_OverlayIndicators_Text", resourceCulture);
            }
        }
        
        public static string WN_5_0_ChartScroll_Title {
            get {
                return ResourceManager.GetString("WN_5_0_ChartScroll_Title", resourceCulture);
            }
        }
        
        public static string WN_5_0_ChartScroll_Text {
            get {
                return ResourceManager.GetString("WN_5_0_ChartScroll_Text", resourceCulture);
            }
        }
        
        public static string WN_5_0_SymbolSelectorOnChart_Title {
            get {
                return ResourceManager.GetString("WN_5_0_SymbolSelectorOnChart_Title", resourceCulture);
            }
        }
        
        public static string WN_5_0_SymbolSelectorOnChart_Text {
            get {
                return ResourceManager.GetString("WN_5_0_SymbolSelectorOnChart_Text", resourceCulture);
            }
        }
        
        public static string AlgoAppName {
            get {
                return ResourceManager.GetString("AlgoAppName", resourceCulture);
            }
        }
        
        public static string ChartScrollTutorialTitle {
            get {
                return ResourceManager.GetString("ChartScrollTutorialTitle", resourceCulture);
            }
        }
        
        public static string ChartScrollTutorialText {
            get {
                return ResourceManager.GetString("ChartScrollTutorialText", resourceCulture);
            }
        }
        
        public static string ChartPanelResizingTutorialTitle {
            get {
                return ResourceManager.GetString("ChartPanelResizingTutorialTitle", resourceCulture);
            }
        }
        
        public static string ChartPanelResizingTutorialText {
            get {
                return ResourceManager.GetString("ChartPanelResizingTutorialText", resourceCulture);
            }
        }
        
        public static string DealInfoWindow_ClosingVolume {
            get {
                return ResourceManager.GetString("DealInfoWindow_ClosingVolume", resourceCulture);
            }
        }
        
        public static string NotConnectedToInternet {
            get {
                return ResourceManager.GetString("NotConnectedToInternet", resourceCulture);
            }
        }
        
        public static string TryFollowingStepsColon {
            get {
                return ResourceManager.GetString("TryFollowingStepsColon", resourceCulture);
            }
        }
        
        public static string TryFollowingStepsBulletList {
            get {
                return ResourceManager.GetString("TryFollowingStepsBulletList", resourceCulture);
            }
        }
        
        public static string BrokerWebsiteNotAvailable {
            get {
                return ResourceManager.GetString("BrokerWebsiteNotAvailable", resourceCulture);
            }
        }
        
        public static string TryAgainOrContactBroker {
            get {
                return ResourceManager.GetString("TryAgainOrContactBroker", resourceCulture);
            }
        }
        
        public static string Website {
            get {
                return ResourceManager.GetString("Website", resourceCulture);
            }
        }
        
        public static string DownloadCTraderForMacRibbon {
            get {
                return ResourceManager.GetString("DownloadCTraderForMacRibbon", resourceCulture);
            }
        }
        
        public static string cTraderForMacHeader {
            get {
                return ResourceManager.GetString("cTraderForMacHeader", resourceCulture);
            }
        }
        
        public static string cTraderForMacDescription {
            get {
                return ResourceManager.GetString("cTraderForMacDescription", resourceCulture);
            }
        }
        
        public static string Download {
            get {
                return ResourceManager.GetString("Download", resourceCulture);
            }
        }
        
        public static string MarketDepthView_YouCanSetANewPendingOrder {
            get {
                return ResourceManager.GetString("MarketDepthView_YouCanSetANewPendingOrder", resourceCulture);
            }
        }
        
        public static string DueToMobileVersionPerformanceLimitationsYouCanOnlyUseUpTo__0__Indicators {
            get {
                return ResourceManager.GetString("DueToMobileVersionPerformanceLimitationsYouCanOnlyUseUpTo__0__Indicators", resourceCulture);
            }
        }
        
        public static string ElronexLoginView_Invalid_0_OrPassword {
            get {
                return ResourceManager.GetString("ElronexLoginView_Invalid_0_OrPassword", resourceCulture);
            }
        }
        
        public static string UnableToLogInToAccountTitle {
            get {
                return ResourceManager.GetString("UnableToLogInToAccountTitle", resourceCulture);
            }
        }
        
        public static string UnableToLogInToAccountText {
            get {
                return ResourceManager.GetString("UnableToLogInToAccountText", resourceCulture);
            }
        }
        
        public static string PasswordMustIncludeNumbersAndLettersVariable {
            get {
                return ResourceManager.GetString("PasswordMustIncludeNumbersAndLettersVariable", resourceCulture);
            }
        }
        
        public static string BuyMargin_0 {
            get {
                return ResourceManager.GetString("BuyMargin_0", resourceCulture);
            }
        }
        
        public static string SellMargin_0 {
            get {
                return ResourceManager.GetString("SellMargin_0", resourceCulture);
            }
        }
        
        public static string StrategiesHaveBeenSortedByAmountOfInvestorFundsIn_Descending_Order {
            get {
                return ResourceManager.GetString("StrategiesHaveBeenSortedByAmountOfInvestorFundsIn_Descending_Order", resourceCulture);
            }
        }
        
        public static string StrategiesHaveBeenSortedByNumberOfInvestorsIn_Descending_Order {
            get {
                return ResourceManager.GetString("StrategiesHaveBeenSortedByNumberOfInvestorsIn_Descending_Order", resourceCulture);
            }
        }
        
        public static string PasswordRequiredValidation {
            get {
                return ResourceManager.GetString("PasswordRequiredValidation", resourceCulture);
            }
        }
        
        public static string AppUpdate_UpdateAvailable {
            get {
                return ResourceManager.GetString("AppUpdate_UpdateAvailable", resourceCulture);
            }
        }
        
        public static string UpdateAppSoft {
            get {
                return ResourceManager.GetString("UpdateAppSoft", resourceCulture);
            }
        }
        
        public static string UpdateVerb {
            get {
                return ResourceManager.GetString("UpdateVerb", resourceCulture);
            }
        }
        
        public static string AvailableVersion {
            get {
                return ResourceManager.GetString("AvailableVersion", resourceCulture);
            }
        }
        
        public static string RiskReward {
            get {
                return ResourceManager.GetString("RiskReward", resourceCulture);
            }
        }
        
        public static string Risk {
            get {
                return ResourceManager.GetString("Risk", resourceCulture);
            }
        }
        
        public static string Reward {
            get {
                return ResourceManager.GetString("Reward", resourceCulture);
            }
        }
        
        public static string CalculationType {
            get {
                return ResourceManager.GetString("CalculationType", resourceCulture);
            }
        }
        
        public static string EnterAValidNumber {
            get {
                return ResourceManager.GetString("EnterAValidNumber", resourceCulture);
            }
        }
        
        public static string FixedRiskRewardRatio {
            get {
                return ResourceManager.GetString("FixedRiskRewardRatio", resourceCulture);
            }
        }
        
        public static string RatioColon_0 {
            get {
                return ResourceManager.GetString("RatioColon_0", resourceCulture);
            }
        }
        
        public static string SortedByInvestorsTitle {
            get {
                return ResourceManager.GetString("SortedByInvestorsTitle", resourceCulture);
            }
        }
        
        public static string SortedByInvestorFundsTitle {
            get {
                return ResourceManager.GetString("SortedByInvestorFundsTitle", resourceCulture);
            }
        }
        
        public static string SortedByRankTitle {
            get {
                return ResourceManager.GetString("SortedByRankTitle", resourceCulture);
            }
        }
        
        public static string SortedByRankText {
            get {
                return ResourceManager.GetString("SortedByRankText", resourceCulture);
            }
        }
        
        public static string SortedByROITitle {
            get {
                return ResourceManager.GetString("SortedByROITitle", resourceCulture);
            }
        }
        
        public static string SortedByROIText {
            get {
                return ResourceManager.GetString("SortedByROIText", resourceCulture);
            }
        }
        
        public static string Margin {
            get {
                return ResourceManager.GetString("Margin", resourceCulture);
            }
        }
        
        public static string BrokerNotifications {
            get {
                return ResourceManager.GetString("BrokerNotifications", resourceCulture);
            }
        }
        
        public static string NextSessionStartsOn_0_At_1 {
            get {
                return ResourceManager.GetString("NextSessionStartsOn_0_At_1", resourceCulture);
            }
        }
        
        public static string NetPnLShort {
            get {
                return ResourceManager.GetString("NetPnLShort", resourceCulture);
            }
        }
        
        public static string UnrealisedPnL_0 {
            get {
                return ResourceManager.GetString("UnrealisedPnL_0", resourceCulture);
            }
        }
        
        public static string UnrealisedSwapsShort {
            get {
                return ResourceManager.GetString("UnrealisedSwapsShort", resourceCulture);
            }
        }
        
        public static string UnrealisedBrokerCommissionShort {
            get {
                return ResourceManager.GetString("UnrealisedBrokerCommissionShort", resourceCulture);
            }
        }
        
        public static string UnrealisedCopyingCommissionShort {
            get {
                return ResourceManager.GetString("UnrealisedCopyingCommissionShort", resourceCulture);
            }
        }
        
        public static string UnrealisedPartnerCommissionShort {
            get {
                return ResourceManager.GetString("UnrealisedPartnerCommissionShort", resourceCulture);
            }
        }
        
        public static string UnrealisedConversionFeeShort {
            get {
                return ResourceManager.GetString("UnrealisedConversionFeeShort", resourceCulture);
            }
        }
        
        public static string UnrealisedGrossPnLShort {
            get {
                return ResourceManager.GetString("UnrealisedGrossPnLShort", resourceCulture);
            }
        }
        
        public static string UnrealisedNetPnLShort {
            get {
                return ResourceManager.GetString("UnrealisedNetPnLShort", resourceCulture);
            }
        }
        
        public static string RealisedPnL_0 {
            get {
                return ResourceManager.GetString("RealisedPnL_0", resourceCulture);
            }
        }
        
        public static string RealisedSwapsShort {
            get {
                return ResourceManager.GetString("RealisedSwapsShort", resourceCulture);
            }
        }
        
        public static string RealisedBrokerCommissionShort {
            get {
                return ResourceManager.GetString("RealisedBrokerCommissionShort", resourceCulture);
            }
        }
        
        public static string RealisedCopyingCommissionShort {
            get {
                return ResourceManager.GetString("RealisedCopyingCommissionShort", resourceCulture);
            }
        }
        
        public static string RealisedPartnerCommissionShort {
            get {
                return ResourceManager.GetString("RealisedPartnerCommissionShort", resourceCulture);
            }
        }
        
        public static string RealisedGrossPnLShort {
            get {
                return ResourceManager.GetString("RealisedGrossPnLShort", resourceCulture);
            }
        }
        
        public static string RealisedNetPnLShort {
            get {
                return ResourceManager.GetString("RealisedNetPnLShort", resourceCulture);
            }
        }
        
        public static string RealisedPnLAndFees {
            get {
                return ResourceManager.GetString("RealisedPnLAndFees", resourceCulture);
            }
        }
        
        public static string RealisedConversionFeeShort {
            get {
                return ResourceManager.GetString("RealisedConversionFeeShort", resourceCulture);
            }
        }
        
        public static string InvalidPALinkTitle {
            get {
                return ResourceManager.GetString("InvalidPALinkTitle", resourceCulture);
            }
        }
        
        public static string CTID_DontHaveAccount {
            get {
                return ResourceManager.GetString("CTID_DontHaveAccount", resourceCulture);
            }
        }
        
        public static string WhatsNew_5_2_TradeSmarterWithRiskRewardTitle {
            get {
                return ResourceManager.GetString("WhatsNew_5_2_TradeSmarterWithRiskRewardTitle", resourceCulture);
            }
        }
        
        public static string WhatsNew_5_2_TradeSmarterWithRiskRewardText {
            get {
                return ResourceManager.GetString("WhatsNew_5_2_TradeSmarterWithRiskRewardText", resourceCulture);
            }
        }
        
        public static string WhatsNew_5_2_FilterDealHistoryForStrategiesTitle {
            get {
                return ResourceManager.GetString("WhatsNew_5_2_FilterDealHistoryForStrategiesTitle", resourceCulture);
            }
        }
        
        public static string WhatsNew_5_2_FilterDealHistoryForStrategiesText {
            get {
                return ResourceManager.GetString("WhatsNew_5_2_FilterDealHistoryForStrategiesText", resourceCulture);
            }
        }
        
        public static string WhatsNew_5_2_DoNotMissUpdatesTitle {
            get {
                return ResourceManager.GetString("WhatsNew_5_2_DoNotMissUpdatesTitle", resourceCulture);
            }
        }
        
        public static string WhatsNew_5_2_DoNotMissUpdatesText {
            get {
                return ResourceManager.GetString("WhatsNew_5_2_DoNotMissUpdatesText", resourceCulture);
            }
        }
        
        public static string WhatsNew_5_2_NavigateAcrossAppsConsistentlyTitle {
            get {
                return ResourceManager.GetString("WhatsNew_5_2_NavigateAcrossAppsConsistentlyTitle", resourceCulture);
            }
        }
        
        public static string WhatsNew_5_2_NavigateAcrossAppsConsistentlyText {
            get {
                return ResourceManager.GetString("WhatsNew_5_2_NavigateAcrossAppsConsistentlyText", resourceCulture);
            }
        }
        
        public static string AdjustedToClosestValidValue {
            get {
                return ResourceManager.GetString("AdjustedToClosestValidValue", resourceCulture);
            }
        }
        
        public static string WhatsNew_5_1_PerformanceEnhancementsText {
            get {
                return ResourceManager.GetString("WhatsNew_5_1_PerformanceEnhancementsText", resourceCulture);
            }
        }
        
        public static string WhatsNew_5_1_StabilityImprovementsText {
            get {
                return ResourceManager.GetString("WhatsNew_5_1_StabilityImprovementsText", resourceCulture);
            }
        }
        
        public static string WhatsNew_5_1_BugFixesTitle {
            get {
                return ResourceManager.GetString("WhatsNew_5_1_BugFixesTitle", resourceCulture);
            }
        }
        
        public static string WhatsNew_5_1_BugFixesText {
            get {
                return ResourceManager.GetString("WhatsNew_5_1_BugFixesText", resourceCulture);
            }
        }
        
        public static string WhatsNew_5_1_StabilityImprovementsTitle {
            get {
                return ResourceManager.GetString("WhatsNew_5_1_StabilityImprovementsTitle", resourceCulture);
            }
        }
        
        public static string WhatsNew_5_1_PerformanceEnhancementsTitle {
            get {
                return ResourceManager.GetString("WhatsNew_5_1_PerformanceEnhancementsTitle", resourceCulture);
            }
        }
        
        public static string AddPlugin {
            get {
                return ResourceManager.GetString("AddPlugin", resourceCulture);
            }
        }
        
        public static string PriceAlertCreated {
            get {
                return ResourceManager.GetString("PriceAlertCreated", resourceCulture);
            }
        }
        
        public static string PriceAlertBidLessOrEqualTo_0_CreatedFor_1 {
            get {
                return ResourceManager.GetString("PriceAlertBidLessOrEqualTo_0_CreatedFor_1", resourceCulture);
            }
        }
        
        public static string PriceAlertBidMoreOrEqualTo_0_CreatedFor_1 {
            get {
                return ResourceManager.GetString("PriceAlertBidMoreOrEqualTo_0_CreatedFor_1", resourceCulture);
            }
        }
        
        public static string Candlesticks {
            get {
                return ResourceManager.GetString("Candlesticks", resourceCulture);
            }
        }
        
        public static string Chart_BearFill {
            get {
                return ResourceManager.GetString("Chart_BearFill", resourceCulture);
            }
        }
        
        public static string Chart_BearOutline {
            get {
                return ResourceManager.GetString("Chart_BearOutline", resourceCulture);
            }
        }
        
        public static string Chart_BarBear {
            get {
                return ResourceManager.GetString("Chart_BarBear", resourceCulture);
            }
        }
        
        public static string Chart_BarBull {
            get {
                return ResourceManager.GetString("Chart_BarBull", resourceCulture);
            }
        }
        
        public static string Chart_BullFill {
            get {
                return ResourceManager.GetString("Chart_BullFill", resourceCulture);
            }
        }
        
        public static string Chart_BullOutline {
            get {
                return ResourceManager.GetString("Chart_BullOutline", resourceCulture);
            }
        }
        
        public static string Chart_Foreground {
            get {
                return ResourceManager.GetString("Chart_Foreground", resourceCulture);
            }
        }
        
        public static string TargetTerm_Intraday {
            get {
                return ResourceManager.GetString("TargetTerm_Intraday", resourceCulture);
            }
        }
        
        public static string TargetTerm_ShortTerm {
            get {
                return ResourceManager.GetString("TargetTerm_ShortTerm", resourceCulture);
            }
        }
        
        public static string TargetTerm_LongTerm {
            get {
                return ResourceManager.GetString("TargetTerm_LongTerm", resourceCulture);
            }
        }
        
        public static string Chart_Background {
            get {
                return ResourceManager.GetString("Chart_Background", resourceCulture);
            }
        }
        
        public static string Chart_Trades {
            get {
                return ResourceManager.GetString("Chart_Trades", resourceCulture);
            }
        }
        
        public static string Chart_BuyLines {
            get {
                return ResourceManager.GetString("Chart_BuyLines", resourceCulture);
            }
        }
        
        public static string Chart_SellLines {
            get {
                return ResourceManager.GetString("Chart_SellLines", resourceCulture);
            }
        }
        
        public static string Chart_AreaBidLine {
            get {
                return ResourceManager.GetString("Chart_AreaBidLine", resourceCulture);
            }
        }
        
        public static string Chart_AreaBidFill {
            get {
                return ResourceManager.GetString("Chart_AreaBidFill", resourceCulture);
            }
        }
        
        public static string Chart_AreaAskLine {
            get {
                return ResourceManager.GetString("Chart_AreaAskLine", resourceCulture);
            }
        }
        
        public static string Chart_AreaAskFill {
            get {
                return ResourceManager.GetString("Chart_AreaAskFill", resourceCulture);
            }
        }
        
        public static string ChangingColoursToDefaultDialogueWindow {
            get {
                return ResourceManager.GetString("ChangingColoursToDefaultDialogueWindow", resourceCulture);
            }
        }
        
        public static string PriceAlertsSentenceCap {
            get {
                return ResourceManager.GetString("PriceAlertsSentenceCap", resourceCulture);
            }
        }
    }
}
