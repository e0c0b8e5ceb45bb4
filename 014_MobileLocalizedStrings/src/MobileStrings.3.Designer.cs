namespace Mobile.LocalizedStrings {
    public partial class MobileStrings {
        
        public static string Unknown {
            get {
                return ResourceManager.GetString("Unknown", resourceCulture);
            }
        }
        
        public static string Date {
            get {
                return ResourceManager.GetString("Date", resourceCulture);
            }
        }
        
        public static string Amount {
            get {
                return ResourceManager.GetString("Amount", resourceCulture);
            }
        }
        
        public static string Note {
            get {
                return ResourceManager.GetString("Note", resourceCulture);
            }
        }
        
        public static string Copy {
            get {
                return ResourceManager.GetString("Copy", resourceCulture);
            }
        }
        
        public static string ID {
            get {
                return ResourceManager.GetString("ID", resourceCulture);
            }
        }
        
        public static string ServiceIsNotAvailableAtThisMomentPleaseTryAgainLater {
            get {
                return ResourceManager.GetString("ServiceIsNotAvailableAtThisMomentPleaseTryAgainLater", resourceCulture);
            }
        }
        
        public static string Info {
            get {
                return ResourceManager.GetString("Info", resourceCulture);
            }
        }
        
        public static string Hours {
            get {
                return ResourceManager.GetString("Hours", resourceCulture);
            }
        }
        
        public static string Minutes {
            get {
                return ResourceManager.GetString("Minutes", resourceCulture);
            }
        }
        
        public static string Seconds {
            get {
                return ResourceManager.GetString("Seconds", resourceCulture);
            }
        }
        
        public static string HorizontalLine {
            get {
                return ResourceManager.GetString("HorizontalLine", resourceCulture);
            }
        }
        
        public static string TrendLine {
            get {
                return ResourceManager.GetString("TrendLine", resourceCulture);
            }
        }
        
        public static string VerticalLine {
            get {
                return ResourceManager.GetString("VerticalLine", resourceCulture);
            }
        }
        
        public static string Default {
            get {
                return ResourceManager.GetString("Default", resourceCulture);
            }
        }
        
        public static string Color {
            get {
                return ResourceManager.GetString("Color", resourceCulture);
            }
        }
        
        public static string ConnectionErrorWithSuggestion {
            get {
                return ResourceManager.GetString("ConnectionErrorWithSuggestion", resourceCulture);
            }
        }
        
        public static string HubErrorMessageTranslator_InvalidEmailAddress {
            get {
                return ResourceManager.GetString("HubErrorMessageTranslator_InvalidEmailAddress", resourceCulture);
            }
        }
        
        public static string HubErrorMessageTranslator_EmailAlreadyExists {
            get {
                return ResourceManager.GetString("HubErrorMessageTranslator_EmailAlreadyExists", resourceCulture);
            }
        }
        
        public static string HubErrorMessageTranslator_InvalidCtid {
            get {
                return ResourceManager.GetString("HubErrorMessageTranslator_InvalidCtid", resourceCulture);
            }
        }
        
        public static string HubErrorMessageTranslator_UsernameIsAlreadyTaken {
            get {
                return ResourceManager.GetString("HubErrorMessageTranslator_UsernameIsAlreadyTaken", resourceCulture);
            }
        }
        
        public static string HubErrorMessageTranslator_InvalidCtidOrPassword {
            get {
                return ResourceManager.GetString("HubErrorMessageTranslator_InvalidCtidOrPassword", resourceCulture);
            }
        }
        
        public static string HubErrorMessageTranslator_CtidIsNotConfirmed {
            get {
                return ResourceManager.GetString("HubErrorMessageTranslator_CtidIsNotConfirmed", resourceCulture);
            }
        }
        
        public static string HubErrorMessageTranslator_InvalidPassword {
            get {
                return ResourceManager.GetString("HubErrorMessageTranslator_InvalidPassword", resourceCulture);
            }
        }
        
        public static string ServerTradeStatisticsProvider_TheTotalVolumeTraded {
            get {
                return ResourceManager.GetString("ServerTradeStatisticsProvider_TheTotalVolumeTraded", resourceCulture);
            }
        }
        
        public static string ServerTradeStatisticsProvider_AverageTradeDurationToolTip {
            get {
                return ResourceManager.GetString("ServerTradeStatisticsProvider_AverageTradeDurationToolTip", resourceCulture);
            }
        }
        
        public static string ServerTradeStatisticsProvider_TotalPipsToolTip {
            get {
                return ResourceManager.GetString("ServerTradeStatisticsProvider_TotalPipsToolTip", resourceCulture);
            }
        }
        
        public static string FibonacciRetracement {
            get {
                return ResourceManager.GetString("FibonacciRetracement", resourceCulture);
            }
        }
        
        public static string Open {
            get {
                return ResourceManager.GetString("Open", resourceCulture);
            }
        }
        
        public static string Ray {
            get {
                return ResourceManager.GetString("Ray", resourceCulture);
            }
        }
        
        public static string EquidistantPriceChannel {
            get {
                return ResourceManager.GetString("EquidistantPriceChannel", resourceCulture);
            }
        }
        
        public static string Levels {
            get {
                return ResourceManager.GetString("Levels", resourceCulture);
            }
        }
        
        public static string ShowAngle {
            get {
                return ResourceManager.GetString("ShowAngle", resourceCulture);
            }
        }
        
        public static string ExtendToInfinity {
            get {
                return ResourceManager.GetString("ExtendToInfinity", resourceCulture);
            }
        }
        
        public static string AgreementConfirm_OurEulaForCTraderHasBeenUpdated {
            get {
                return ResourceManager.GetString("AgreementConfirm_OurEulaForCTraderHasBeenUpdated", resourceCulture);
            }
        }
        
        public static string AgreementConfirm_AcknowledgeAndContinue {
            get {
                return ResourceManager.GetString("AgreementConfirm_AcknowledgeAndContinue", resourceCulture);
            }
        }
        
        public static string Volatility {
            get {
                return ResourceManager.GetString("Volatility", resourceCulture);
            }
        }
        
        public static string Started {
            get {
                return ResourceManager.GetString("Started", resourceCulture);
            }
        }
        
        public static string Stopped {
            get {
                return ResourceManager.GetString("Stopped", resourceCulture);
            }
        }
        
        public static string Stopping {
            get {
                return ResourceManager.GetString("Stopping", resourceCulture);
            }
        }
        
        public static string CopyView_BecomeStrategyProvider {
            get {
                return ResourceManager.GetString("CopyView_BecomeStrategyProvider", resourceCulture);
            }
        }
        
        public static string Yesterday {
            get {
                return ResourceManager.GetString("Yesterday", resourceCulture);
            }
        }
        
        public static string Today {
            get {
                return ResourceManager.GetString("Today", resourceCulture);
            }
        }
        
        public static string SpotPrice {
            get {
                return ResourceManager.GetString("SpotPrice", resourceCulture);
            }
        }
        
        public static string AllEvents {
            get {
                return ResourceManager.GetString("AllEvents", resourceCulture);
            }
        }
        
        public static string ClosingPrice {
            get {
                return ResourceManager.GetString("ClosingPrice", resourceCulture);
            }
        }
        
        public static string OpeningPrice {
            get {
                return ResourceManager.GetString("OpeningPrice", resourceCulture);
            }
        }
        
        public static string DealDetails_ClosingDirection {
            get {
                return ResourceManager.GetString("DealDetails_ClosingDirection", resourceCulture);
            }
        }
        
        public static string Stop_Copying {
            get {
                return ResourceManager.GetString("Stop_Copying", resourceCulture);
            }
        }
        
        public static string DepthOfMarket {
            get {
                return ResourceManager.GetString("DepthOfMarket", resourceCulture);
            }
        }
        
        public static string DealDetails_OpeningDirection {
            get {
                return ResourceManager.GetString("DealDetails_OpeningDirection", resourceCulture);
            }
        }
        
        public static string RemoveFunds {
            get {
                return ResourceManager.GetString("RemoveFunds", resourceCulture);
            }
        }
        
        public static string AccountWindow_CouldNotCreateLiveAccountIfTheProblemPersistsPleaseContactSupport {
            get {
                return ResourceManager.GetString("AccountWindow_CouldNotCreateLiveAccountIfTheProblemPersistsPleaseContactSupport", resourceCulture);
            }
        }
        
        public static string Chart {
            get {
                return ResourceManager.GetString("Chart", resourceCulture);
            }
        }
        
        public static string Reset {
            get {
                return ResourceManager.GetString("Reset", resourceCulture);
            }
        }
        
        public static string StrategyAge {
            get {
                return ResourceManager.GetString("StrategyAge", resourceCulture);
            }
        }
        
        public static string OneDay {
            get {
                return ResourceManager.GetString("OneDay", resourceCulture);
            }
        }
        
        public static string OneWeek {
            get {
                return ResourceManager.GetString("OneWeek", resourceCulture);
            }
        }
        
        public static string OneMonth {
            get {
                return ResourceManager.GetString("OneMonth", resourceCulture);
            }
        }
        
        public static string ThreeMonths {
            get {
                return ResourceManager.GetString("ThreeMonths", resourceCulture);
            }
        }
        
        public static string SixMonths {
            get {
                return ResourceManager.GetString("SixMonths", resourceCulture);
            }
        }
        
        public static string OneYear {
            get {
                return ResourceManager.GetString("OneYear", resourceCulture);
            }
        }
        
        public static string PastHour_m1 {
            get {
                return ResourceManager.GetString("PastHour_m1", resourceCulture);
            }
        }
        
        public static string PastDay_m30 {
            get {
                return ResourceManager.GetString("PastDay_m30", resourceCulture);
            }
        }
        
        public static string PastWeek_H3 {
            get {
                return ResourceManager.GetString("PastWeek_H3", resourceCulture);
            }
        }
        
        public static string Rectangle {
            get {
                return ResourceManager.GetString("Rectangle", resourceCulture);
            }
        }
        
        public static string Opacity {
            get {
                return ResourceManager.GetString("Opacity", resourceCulture);
            }
        }
        
        public static string SymbolDescription {
            get {
                return ResourceManager.GetString("SymbolDescription", resourceCulture);
            }
        }
        
        public static string UnitRisk {
            get {
                return ResourceManager.GetString("UnitRisk", resourceCulture);
            }
        }
        
        public static string Copy_AmountTooltipNotification_TheAmountOfFundsThatWillBeAllocatedFromSelectedAccountToCopyThisStrategy {
            get {
                return ResourceManager.GetString("Copy_AmountTooltipNotification_TheAmountOfFundsThatWillBeAllocatedFromSelectedAccountToCopyThisStrategy", resourceCulture);
            }
        }
        
        public static string Copy_CopyingNotStartedNotification_FailedToStartCopying__0__Strategy {
            get {
                return ResourceManager.GetString("Copy_CopyingNotStartedNotification_FailedToStartCopying__0__Strategy", resourceCulture);
            }
        }
        
        public static string FeesAndConditions {
            get {
                return ResourceManager.GetString("FeesAndConditions", resourceCulture);
            }
        }
        
        public static string MinInvestment {
            get {
                return ResourceManager.GetString("MinInvestment", resourceCulture);
            }
        }
        
        public static string VolumeFee {
            get {
                return ResourceManager.GetString("VolumeFee", resourceCulture);
            }
        }
        
        public static string AmountToInvest {
            get {
                return ResourceManager.GetString("AmountToInvest", resourceCulture);
            }
        }
        
        public static string PerMil {
            get {
                return ResourceManager.GetString("PerMil", resourceCulture);
            }
        }
        
        public static string PerAnnum {
            get {
                return ResourceManager.GetString("PerAnnum", resourceCulture);
            }
        }
        
        public static string Copy_YourLeverageIsLessThanTheStrategyProvidersLeverage {
            get {
                return ResourceManager.GetString("Copy_YourLeverageIsLessThanTheStrategyProvidersLeverage", resourceCulture);
            }
        }
        
        public static string Copy_TheStrategyYouAreTryingToCopyBelongsToAnIsolatedMemberBroker {
            get {
                return ResourceManager.GetString("Copy_TheStrategyYouAreTryingToCopyBelongsToAnIsolatedMemberBroker", resourceCulture);
            }
        }
        
        public static string Copy_YouCanOnlyCopyFreeStrategiesBecauseYourBrokerIsADemoMemberBroker {
            get {
                return ResourceManager.GetString("Copy_YouCanOnlyCopyFreeStrategiesBecauseYourBrokerIsADemoMemberBroker", resourceCulture);
            }
        }
        
        public static string Copy_YouCannotCopyAnyStrategiesBecauseYourBrokerIsAGuestMemberBroker {
            get {
                return ResourceManager.GetString("Copy_YouCannotCopyAnyStrategiesBecauseYourBrokerIsAGuestMemberBroker", resourceCulture);
            }
        }
        
        public static string Copy_YouAreNotAllowedToCopyStrategiesThatBelongToStrategyProvidersOfOtherBrokersBecauseYourBrokerIsAnIsolatedMemberBroker {
            get {
                return ResourceManager.GetString("Copy_YouAreNotAllowedToCopyStrategiesThatBelongToStrategyProvidersOfOtherBrokersBecau" +
                        "seYourBrokerIsAnIsolatedMemberBroker", resourceCulture);
            }
        }
        
        public static string Copy_YouAreNotAllowedToCopyStrategyThatAreNotStartedYet {
            get {
                return ResourceManager.GetString("Copy_YouAreNotAllowedToCopyStrategyThatAreNotStartedYet", resourceCulture);
            }
        }
        
        public static string Copy_AllTheOpenPositionsOfTheStrategyWillBeImmediatelyOpened {
            get {
                return ResourceManager.GetString("Copy_AllTheOpenPositionsOfTheStrategyWillBeImmediatelyOpened", resourceCulture);
            }
        }
        
        public static string Copy_YouAreAlreadyCopyingThisStrategy {
            get {
                return ResourceManager.GetString("Copy_YouAreAlreadyCopyingThisStrategy", resourceCulture);
            }
        }
        
        public static string Performance {
            get {
                return ResourceManager.GetString("Performance", resourceCulture);
            }
        }
        
        public static string StartCopying {
            get {
                return ResourceManager.GetString("StartCopying", resourceCulture);
            }
        }
        
        public static string Targets_SetLanmeTorAt_0 {
            get {
                return ResourceManager.GetString("Targets_SetLanmeTorAt_0", resourceCulture);
            }
        }
        
        public static string Targets_SetStopLossAt_0 {
            get {
                return ResourceManager.GetString("Targets_SetStopLossAt_0", resourceCulture);
            }
        }
        
        public static string Copy_YourLeverageIsLessThanTheStrategyProviderLeverage {
            get {
                return ResourceManager.GetString("Copy_YourLeverageIsLessThanTheStrategyProviderLeverage", resourceCulture);
            }
        }
        
        public static string Copy_ThereIsAChanceThatYourMarginWillNotBeEnoughToCopyAllTheTradesOfTheStrategyProvider {
            get {
                return ResourceManager.GetString("Copy_ThereIsAChanceThatYourMarginWillNotBeEnoughToCopyAllTheTradesOfTheStrategyProvid" +
                        "er", resourceCulture);
            }
        }
        
        public static string Actual {
            get {
                return ResourceManager.GetString("Actual", resourceCulture);
            }
        }
        
        public static string Consensus {
            get {
                return ResourceManager.GetString("Consensus", resourceCulture);
            }
        }
        
        public static string Previous {
            get {
                return ResourceManager.GetString("Previous", resourceCulture);
            }
        }
        
        public static string TotalPipsWon {
            get {
                return ResourceManager.GetString("TotalPipsWon", resourceCulture);
            }
        }
        
        public static string AveragePipsWonPerTrade {
            get {
                return ResourceManager.GetString("AveragePipsWonPerTrade", resourceCulture);
            }
        }
        
        public static string USDVolumeTraded {
            get {
                return ResourceManager.GetString("USDVolumeTraded", resourceCulture);
            }
        }
        
        public static string Period {
            get {
                return ResourceManager.GetString("Period", resourceCulture);
            }
        }
        
        public static string MarketReplay_DateRange {
            get {
                return ResourceManager.GetString("MarketReplay_DateRange", resourceCulture);
            }
        }
        
        public static string DateRange_1D {
            get {
                return ResourceManager.GetString("DateRange_1D", resourceCulture);
            }
        }
        
        public static string DateRange_5D {
            get {
                return ResourceManager.GetString("DateRange_5D", resourceCulture);
            }
        }
        
        public static string DateRange_1M {
            get {
                return ResourceManager.GetString("DateRange_1M", resourceCulture);
            }
        }
        
        public static string DateRange_3M {
            get {
                return ResourceManager.GetString("DateRange_3M", resourceCulture);
            }
        }
        
        public static string DateRange_6M {
            get {
                return ResourceManager.GetString("DateRange_6M", resourceCulture);
            }
        }
        
        public static string DateRange_1Y {
            get {
                return ResourceManager.GetString("DateRange_1Y", resourceCulture);
            }
        }
        
        public static string DateRange_5Y {
            get {
                return ResourceManager.GetString("DateRange_5Y", resourceCulture);
            }
        }
        
        public static string AllTrades {
            get {
                return ResourceManager.GetString("AllTrades", resourceCulture);
            }
        }
        
        public static string Copy_MinimumInvestment {
            get {
                return ResourceManager.GetString("Copy_MinimumInvestment", resourceCulture);
            }
        }
        
        public static string ThreeDaysAdministrativeCharge {
            get {
                return ResourceManager.GetString("ThreeDaysAdministrativeCharge", resourceCulture);
            }
        }
        
        public static string EmailAlerts_DepositsWithdrawals {
            get {
                return ResourceManager.GetString("EmailAlerts_DepositsWithdrawals", resourceCulture);
            }
        }
        
        public static string ProfileManagement_ByTickingThisBoxYouDeclareThatYouHaveCarefullyReadAndAcceptThe {
            get {
                return ResourceManager.GetString("ProfileManagement_ByTickingThisBoxYouDeclareThatYouHaveCarefullyReadAndAcceptThe", resourceCulture);
            }
        }
        
        public static string DepositAsNoun {
            get {
                return ResourceManager.GetString("DepositAsNoun", resourceCulture);
            }
        }
        
        public static string LastWeek {
            get {
                return ResourceManager.GetString("LastWeek", resourceCulture);
            }
        }
        
        public static string Tomorrow {
            get {
                return ResourceManager.GetString("Tomorrow", resourceCulture);
            }
        }
        
        public static string ThisWeek {
            get {
                return ResourceManager.GetString("ThisWeek", resourceCulture);
            }
        }
        
        public static string NextWeek {
            get {
                return ResourceManager.GetString("NextWeek", resourceCulture);
            }
        }
        
        public static string PleaseSet_0_Between_1_And_2 {
            get {
                return ResourceManager.GetString("PleaseSet_0_Between_1_And_2", resourceCulture);
            }
        }
        
        public static string EnterValueBetween_0_And_1 {
            get {
                return ResourceManager.GetString("EnterValueBetween_0_And_1", resourceCulture);
            }
        }
        
        public static string LanmeTorShouldBeGreaterThanEntryPriceBy_0_Pips {
            get {
                return ResourceManager.GetString("LanmeTorShouldBeGreaterThanEntryPriceBy_0_Pips", resourceCulture);
            }
        }
        
        public static string LanmeTorShouldBeLowerThanEntryPriceBy_0_Pips {
            get {
                return ResourceManager.GetString("LanmeTorShouldBeLowerThanEntryPriceBy_0_Pips", resourceCulture);
            }
        }
        
        public static string LanmeTorShouldBeGreaterThanEntryPriceBy_0_ {
            get {
                return ResourceManager.GetString("LanmeTorShouldBeGreaterThanEntryPriceBy_0_", resourceCulture);
            }
        }
        
        public static string LanmeTorShouldBeLowerThanEntryPriceBy_0_ {
            get {
                return ResourceManager.GetString("LanmeTorShouldBeLowerThanEntryPriceBy_0_", resourceCulture);
            }
        }
        
        public static string StopLossShouldBeLowerThanEntryPriceBy_0_Pips {
            get {
                return ResourceManager.GetString("StopLossShouldBeLowerThanEntryPriceBy_0_Pips", resourceCulture);
            }
        }
        
        public static string StopLossShouldBeGreaterThanEntryPriceBy_0_Pips {
            get {
                return ResourceManager.GetString("StopLossShouldBeGreaterThanEntryPriceBy_0_Pips", resourceCulture);
            }
        }
        
        public static string StopLossShouldBeLowerThanEntryPriceBy_0_ {
            get {
                return ResourceManager.GetString("StopLossShouldBeLowerThanEntryPriceBy_0_", resourceCulture);
            }
        }
        
        public static string StopLossShouldBeGreaterThanEntryPriceBy_0_ {
            get {
                return ResourceManager.GetString("StopLossShouldBeGreaterThanEntryPriceBy_0_", resourceCulture);
            }
        }
        
        public static string PriceShouldBeHigherThan_0_ {
            get {
                return ResourceManager.GetString("PriceShouldBeHigherThan_0_", resourceCulture);
            }
        }
        
        public static string PriceShouldBeLowerThan_0_ {
            get {
                return ResourceManager.GetString("PriceShouldBeLowerThan_0_", resourceCulture);
            }
        }
        
        public static string SeeMore {
            get {
                return ResourceManager.GetString("SeeMore", resourceCulture);
            }
        }
        
        public static string MarketDepthView_NextSessionStartsOn {
            get {
                return ResourceManager.GetString("MarketDepthView_NextSessionStartsOn", resourceCulture);
            }
        }
        
        public static string Copy_CaptionAllTheOpenPositionsOfTheStrategyWillBeImmediatelyOpened {
            get {
                return ResourceManager.GetString("Copy_CaptionAllTheOpenPositionsOfTheStrategyWillBeImmediatelyOpened", resourceCulture);
            }
        }
        
        public static string Copy_PositionsWillBeOpenedForYouWithTheCurrentMarketRates {
            get {
                return ResourceManager.GetString("Copy_PositionsWillBeOpenedForYouWithTheCurrentMarketRates", resourceCulture);
            }
        }
        
        public static string NoAvailableData {
            get {
                return ResourceManager.GetString("NoAvailableData", resourceCulture);
            }
        }
        
        public static string MoneyWithCurrency {
            get {
                return ResourceManager.GetString("MoneyWithCurrency", resourceCulture);
            }
        }
        
        public static string Period_1D {
            get {
                return ResourceManager.GetString("Period_1D", resourceCulture);
            }
        }
        
        public static string Period_1W {
            get {
                return ResourceManager.GetString("Period_1W", resourceCulture);
            }
        }
        
        public static string Period_1M {
            get {
                return ResourceManager.GetString("Period_1M", resourceCulture);
            }
        }
        
        public static string Period_3M {
            get {
                return ResourceManager.GetString("Period_3M", resourceCulture);
            }
        }
        
        public static string Period_6M {
            get {
                return ResourceManager.GetString("Period_6M", resourceCulture);
            }
        }
        
        public static string Period_1Y {
            get {
                return ResourceManager.GetString("Period_1Y", resourceCulture);
            }
        }
        
        public static string ROI_Percent {
            get {
                return ResourceManager.GetString("ROI_Percent", resourceCulture);
            }
        }
        
        public static string ErrorReportHasBeenSent_PleaseRelaunchApplication {
            get {
                return ResourceManager.GetString("ErrorReportHasBeenSent_PleaseRelaunchApplication", resourceCulture);
            }
        }
        
        public static string FindAndAddMarkets {
            get {
                return ResourceManager.GetString("FindAndAddMarkets", resourceCulture);
            }
        }
        
        public static string Symbols {
            get {
                return ResourceManager.GetString("Symbols", resourceCulture);
            }
        }
        
        public static string AllSymbols {
            get {
                return ResourceManager.GetString("AllSymbols", resourceCulture);
            }
        }
        
        public static string Search {
            get {
                return ResourceManager.GetString("Search", resourceCulture);
            }
        }
        
        public static string SelectAll {
            get {
                return ResourceManager.GetString("SelectAll", resourceCulture);
            }
        }
        
        public static string OrderRejected {
            get {
                return ResourceManager.GetString("OrderRejected", resourceCulture);
            }
        }
        
        public static string YourOrderWithID_0_WasRejectedNotEnoughFunds {
            get {
                return ResourceManager.GetString("YourOrderWithID_0_WasRejectedNotEnoughFunds", resourceCulture);
            }
        }
        
        public static string Opening {
            get {
                return ResourceManager.GetString("Opening", resourceCulture);
            }
        }
        
        public static string Closed {
            get {
                return ResourceManager.GetString("Closed", resourceCulture);
            }
        }
        
        public static string ServerTradeStatistic_0_days {
            get {
                return ResourceManager.GetString("ServerTradeStatistic_0_days", resourceCulture);
            }
        }
        
        public static string Trading_TheStopLossOfThePositionWithID_0_WasNotModified {
            get {
                return ResourceManager.GetString("Trading_TheStopLossOfThePositionWithID_0_WasNotModified", resourceCulture);
            }
        }
        
        public static string Trading_TheLanmeTorOfThePositionWithID_0_WasNotModified {
            get {
                return ResourceManager.GetString("Trading_TheLanmeTorOfThePositionWithID_0_WasNotModified", resourceCulture);
            }
        }
        
        public static string ProfileManagement_Married {
            get {
                return ResourceManager.GetString("ProfileManagement_Married", resourceCulture);
            }
        }
        
        public static string ProfileManagement_MarriedWithKids {
            get {
                return ResourceManager.GetString("ProfileManagement_MarriedWithKids", resourceCulture);
            }
        }
        
        public static string ProfileManagement_SingleParent {
            get {
                return ResourceManager.GetString("ProfileManagement_SingleParent", resourceCulture);
            }
        }
        
        public static string ProfileManagement_Single {
            get {
                return ResourceManager.GetString("ProfileManagement_Single", resourceCulture);
            }
        }
        
        public static string AmountOfTrades_MoreThan40Times {
            get {
                return ResourceManager.GetString("AmountOfTrades_MoreThan40Times", resourceCulture);
            }
        }
        
        public static string ProfileManagement_20To30Times {
            get {
                return ResourceManager.GetString("ProfileManagement_20To30Times", resourceCulture);
            }
        }
        
        public static string AmountOfTrades_UpTo20Times {
            get {
                return ResourceManager.GetString("AmountOfTrades_UpTo20Times", resourceCulture);
            }
        }
        
        public static string ProfileManagement_Never {
            get {
                return ResourceManager.GetString("ProfileManagement_Never", resourceCulture);
            }
        }
        
        public static string ProfileManagement_NoIDont {
            get {
                return ResourceManager.GetString("ProfileManagement_NoIDont", resourceCulture);
            }
        }
        
        public static string ProfileManagement_YesFromRelevantRoleInTheFinancialServicesIndustry {
            get {
                return ResourceManager.GetString("ProfileManagement_YesFromRelevantRoleInTheFinancialServicesIndustry", resourceCulture);
            }
        }
        
        public static string ProfileManagement_YesIHaveRelevantProfessionalQualificationOrEducation {
            get {
                return ResourceManager.GetString("ProfileManagement_YesIHaveRelevantProfessionalQualificationOrEducation", resourceCulture);
            }
        }
        
        public static string ProfileManagement_YesAsPerBothOptionsAbove {
            get {
                return ResourceManager.GetString("ProfileManagement_YesAsPerBothOptionsAbove", resourceCulture);
            }
        }
        
        public static string ProfileManagement_InTheLast2Or3Years {
            get {
                return ResourceManager.GetString("ProfileManagement_InTheLast2Or3Years", resourceCulture);
            }
        }
        
        public static string ProfileManagement_MoreThan3YearsAgo {
            get {
                return ResourceManager.GetString("ProfileManagement_MoreThan3YearsAgo", resourceCulture);
            }
        }
        
        public static string ProfileManagement_InTheLastYear {
            get {
                return ResourceManager.GetString("ProfileManagement_InTheLastYear", resourceCulture);
            }
        }
        
        public static string ProfileManagement_Euro10K {
            get {
                return ResourceManager.GetString("ProfileManagement_Euro10K", resourceCulture);
            }
        }
        
        public static string ProfileManagement_Euro30K {
            get {
                return ResourceManager.GetString("ProfileManagement_Euro30K", resourceCulture);
            }
        }
        
        public static string ProfileManagement_Euro13K {
            get {
                return ResourceManager.GetString("ProfileManagement_Euro13K", resourceCulture);
            }
        }
        
        public static string ProfileManagement_Less10000Euro {
            get {
                return ResourceManager.GetString("ProfileManagement_Less10000Euro", resourceCulture);
            }
        }
        
        public static string ProfileManagement_Between10001And50000Euro {
            get {
                return ResourceManager.GetString("ProfileManagement_Between10001And50000Euro", resourceCulture);
            }
        }
        
        public static string ProfileManagement_Between50000And100000Euro {
            get {
                return ResourceManager.GetString("ProfileManagement_Between50000And100000Euro", resourceCulture);
            }
        }
        
        public static string ProfileManagement_More100001Euro {
            get {
                return ResourceManager.GetString("ProfileManagement_More100001Euro", resourceCulture);
            }
        }
        
        public static string ProfileManagement_Rent {
            get {
                return ResourceManager.GetString("ProfileManagement_Rent", resourceCulture);
            }
        }
        
        public static string ProfileManagement_Loan {
            get {
                return ResourceManager.GetString("ProfileManagement_Loan", resourceCulture);
            }
        }
        
        public static string ProfileManagement_MortgagePayments {
            get {
                return ResourceManager.GetString("ProfileManagement_MortgagePayments", resourceCulture);
            }
        }
        
        public static string ProfileManagement_NoRegularFinancialCommitments {
            get {
                return ResourceManager.GetString("ProfileManagement_NoRegularFinancialCommitments", resourceCulture);
            }
        }
        
        public static string ProfileManagement_IntradayTrading {
            get {
                return ResourceManager.GetString("ProfileManagement_IntradayTrading", resourceCulture);
            }
        }
        
        public static string ProfileManagement_ShortTermInvestments {
            get {
                return ResourceManager.GetString("ProfileManagement_ShortTermInvestments", resourceCulture);
            }
        }
        
        public static string ProfileManagement_Speculation {
            get {
                return ResourceManager.GetString("ProfileManagement_Speculation", resourceCulture);
            }
        }
        
        public static string ProfileManagement_HedgingOfExposureToAnUnderlyingAsset {
            get {
                return ResourceManager.GetString("ProfileManagement_HedgingOfExposureToAnUnderlyingAsset", resourceCulture);
            }
        }
        
        public static string ProfileManagement_InvestmentPortfolioDiversification {
            get {
                return ResourceManager.GetString("ProfileManagement_InvestmentPortfolioDiversification", resourceCulture);
            }
        }
        
        public static string ProfileManagement_BuyAndHoldInvestment {
            get {
                return ResourceManager.GetString("ProfileManagement_BuyAndHoldInvestment", resourceCulture);
            }
        }
        
        public static string ProfileManagement_CapitalPreservation {
            get {
                return ResourceManager.GetString("ProfileManagement_CapitalPreservation", resourceCulture);
            }
        }
        
        public static string ProfileManagement_AllOfIt {
            get {
                return ResourceManager.GetString("ProfileManagement_AllOfIt", resourceCulture);
            }
        }
        
        public static string ProfileManagement_MostOfIt {
            get {
                return ResourceManager.GetString("ProfileManagement_MostOfIt", resourceCulture);
            }
        }
        
        public static string ProfileManagement_SomeOfIt {
            get {
                return ResourceManager.GetString("ProfileManagement_SomeOfIt", resourceCulture);
            }
        }
        
        public static string ProfileManagement_None {
            get {
                return ResourceManager.GetString("ProfileManagement_None", resourceCulture);
            }
        }
        
        public static string HoldInvestment_ForDayTrading {
            get {
                return ResourceManager.GetString("HoldInvestment_ForDayTrading", resourceCulture);
            }
        }
        
        public static string HoldInvestment_LessThanAYear {
            get {
                return ResourceManager.GetString("HoldInvestment_LessThanAYear", resourceCulture);
            }
        }
        
        public static string HoldInvestment_Between1To3Years {
            get {
                return ResourceManager.GetString("HoldInvestment_Between1To3Years", resourceCulture);
            }
        }
        
        public static string HoldInvestment_Between3To5Years {
            get {
                return ResourceManager.GetString("HoldInvestment_Between3To5Years", resourceCulture);
            }
        }
        
        public static string HoldInvestment_Between5To10Years {
            get {
                return ResourceManager.GetString("HoldInvestment_Between5To10Years", resourceCulture);
            }
        }
        
        public static string HoldInvestment_MoreThan10Years {
            get {
                return ResourceManager.GetString("HoldInvestment_MoreThan10Years", resourceCulture);
            }
        }
        
        public static string SelectYourLanguage {
            get {
                return ResourceManager.GetString("SelectYourLanguage", resourceCulture);
            }
        }
        
        public static string Next {
            get {
                return ResourceManager.GetString("Next", resourceCulture);
            }
        }
    }
}
