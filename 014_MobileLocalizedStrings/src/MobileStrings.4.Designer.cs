namespace Mobile.LocalizedStrings {

    /// <summary>
    /// A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class MobileStrings {

        /// <summary>
        /// Looks up a localized string similar to Forgot Password?.
        /// </summary>
        public static string ForgotPassword {
            get {
                return ResourceManager.GetString("ForgotPassword", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Add Indicator.
        /// </summary>
        public static string AddIndicator {
            get {
                return ResourceManager.GetString("AddIndicator", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Oscillators.
        /// </summary>
        public static string Oscillators {
            get {
                return ResourceManager.GetString("Oscillators", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Trend.
        /// </summary>
        public static string Trend {
            get {
                return ResourceManager.GetString("Trend", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Custom.
        /// </summary>
        public static string Custom {
            get {
                return ResourceManager.GetString("Custom", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Hidden.
        /// </summary>
        public static string Hidden {
            get {
                return ResourceManager.GetString("Hidden", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Indicators.
        /// </summary>
        public static string Indicators {
            get {
                return ResourceManager.GetString("Indicators", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to General.
        /// </summary>
        public static string General {
            get {
                return ResourceManager.GetString("General", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to BONUS is NOT CONVERTIBLE TO WITHDRAWABLE FUNDS (since August 1, 2021, Trading central changed the policy of providing the TRADINGCENTRAL.COM Investment signals. New Terms and Conditions concerning those signals can be accessed on the TRADINGCENTRAL.COM website: https://www.tradingcentral.com/terms-and-conditions/).
        /// </summary>
        public static string BonusTransactions_BonusIsNotConvertible {
            get {
                return ResourceManager.GetString("BonusTransactions_BonusIsNotConvertible", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Drawings.
        /// </summary>
        public static string Drawings {
            get {
                return ResourceManager.GetString("Drawings", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Standard.
        /// </summary>
        public static string StandardAsPluralAdjective {
            get {
                return ResourceManager.GetString("StandardAsPluralAdjective", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to USD {0}mio.
        /// </summary>
        public static string SymbolInformation_CommissionPerMillionUsdVolume {
            get {
                return ResourceManager.GetString("SymbolInformation_CommissionPerMillionUsdVolume", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Your order does not meet the minimum commission value {0} {1}..
        /// </summary>
        public static string Commissions_MinimumCommission {
            get {
                return ResourceManager.GetString("Commissions_MinimumCommission", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to There is an issue with some of your trendbars and the chart cannot be displayed. Please try to switch to a different instrument to display the data..
        /// </summary>
        public static string ChartViewModel_InvalidChartDataMessage {
            get {
                return ResourceManager.GetString("ChartViewModel_InvalidChartDataMessage", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Application.
        /// </summary>
        public static string Application {
            get {
                return ResourceManager.GetString("Application", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Advanced.
        /// </summary>
        public static string Advanced {
            get {
                return ResourceManager.GetString("Advanced", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to The application can not save data to the storage. Please free space in the storage..
        /// </summary>
        public static string TheApplicationCanNotSaveDataToTheStorage {
            get {
                return ResourceManager.GetString("TheApplicationCanNotSaveDataToTheStorage", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Default.
        /// </summary>
        public static string HedgingDefault {
            get {
                return ResourceManager.GetString("HedgingDefault", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Stakes.
        /// </summary>
        public static string Stakes {
            get {
                return ResourceManager.GetString("Stakes", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Retry.
        /// </summary>
        public static string Retry {
            get {
                return ResourceManager.GetString("Retry", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Order ID.
        /// </summary>
        public static string OrderId {
            get {
                return ResourceManager.GetString("OrderId", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to SpreadBetting.
        /// </summary>
        public static string TraderCredentials_SpreadBetting {
            get {
                return ResourceManager.GetString("TraderCredentials_SpreadBetting", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Transaction ID.
        /// </summary>
        public static string TransactionID {
            get {
                return ResourceManager.GetString("TransactionID", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to {0} Deposit successful.
        /// </summary>
        public static string _0_DepositSuccessful {
            get {
                return ResourceManager.GetString("_0_DepositSuccessful", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Current Balance: {0}.
        /// </summary>
        public static string CurrentBalance {
            get {
                return ResourceManager.GetString("CurrentBalance", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to {0} Withdrawal successful.
        /// </summary>
        public static string _0_WithdrawalSuccessful {
            get {
                return ResourceManager.GetString("_0_WithdrawalSuccessful", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Performance fee.
        /// </summary>
        public static string PerformanceFee {
            get {
                return ResourceManager.GetString("PerformanceFee", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Management fee.
        /// </summary>
        public static string ManagementFee {
            get {
                return ResourceManager.GetString("ManagementFee", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to You received {0} in copy commissions.
        /// </summary>
        public static string YouReceived_0_InCopyCommissions {
            get {
                return ResourceManager.GetString("YouReceived_0_InCopyCommissions", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Total fee.
        /// </summary>
        public static string TotalFee {
            get {
                return ResourceManager.GetString("TotalFee", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Go to Strategy.
        /// </summary>
        public static string GoToStrategy {
            get {
                return ResourceManager.GetString("GoToStrategy", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Go to Transactions.
        /// </summary>
        public static string GoToInvestment {
            get {
                return ResourceManager.GetString("GoToInvestment", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to You paid {0} for following {1} Strategy..
        /// </summary>
        public static string YouPaid_0_ForFollowing_1_Strategy {
            get {
                return ResourceManager.GetString("YouPaid_0_ForFollowing_1_Strategy", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Commission USD / One Stake.
        /// </summary>
        public static string CommissionUsdPerOneStake {
            get {
                return ResourceManager.GetString("CommissionUsdPerOneStake", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Commission QC / One Stake.
        /// </summary>
        public static string CommissionQuoteCurrencyPerOneStake {
            get {
                return ResourceManager.GetString("CommissionQuoteCurrencyPerOneStake", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Display all support/resistances.
        /// </summary>
        public static string DisplayAllSupportResistances {
            get {
                return ResourceManager.GetString("DisplayAllSupportResistances", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Notify me when.
        /// </summary>
        public static string NotifyMeWhen {
            get {
                return ResourceManager.GetString("NotifyMeWhen", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to is.
        /// </summary>
        public static string Is {
            get {
                return ResourceManager.GetString("Is", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to or equal to.
        /// </summary>
        public static string OrEqualTo {
            get {
                return ResourceManager.GetString("OrEqualTo", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Bonuses.
        /// </summary>
        public static string Bonuses {
            get {
                return ResourceManager.GetString("Bonuses", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to The file size exceeds {0}MB.
        /// </summary>
        public static string TheFileSizeExceeds_0_Mb {
            get {
                return ResourceManager.GetString("TheFileSizeExceeds_0_Mb", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to The file name length exceeds {0} characters.
        /// </summary>
        public static string TheFileNameLengthExceeds_0_Characters {
            get {
                return ResourceManager.GetString("TheFileNameLengthExceeds_0_Characters", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Environment.
        /// </summary>
        public static string Environment {
            get {
                return ResourceManager.GetString("Environment", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Copying Capital (USD).
        /// </summary>
        public static string StrategyProvidersFilterView_CopyingCapitalUSD {
            get {
                return ResourceManager.GetString("StrategyProvidersFilterView_CopyingCapitalUSD", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Volume Fee (USD per Mil).
        /// </summary>
        public static string StrategyProvidersFilterView_VolumeFee_USDPerMil {
            get {
                return ResourceManager.GetString("StrategyProvidersFilterView_VolumeFee_USDPerMil", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Management fee (% p.a.).
        /// </summary>
        public static string StrategyProvidersFilterView_ManagementFeeWithPercent {
            get {
                return ResourceManager.GetString("StrategyProvidersFilterView_ManagementFeeWithPercent", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Performance fee  (% from High Water Mark).
        /// </summary>
        public static string StrategyProvidersFilterView_PerformanceFee_PercentFromHighWaterMark {
            get {
                return ResourceManager.GetString("StrategyProvidersFilterView_PerformanceFee_PercentFromHighWaterMark", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Only Live accounts can copy this strategy..
        /// </summary>
        public static string OnlyLiveAccountsCanCopyThisStrategy {
            get {
                return ResourceManager.GetString("OnlyLiveAccountsCanCopyThisStrategy", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to List view.
        /// </summary>
        public static string Layout_Colon_List {
            get {
                return ResourceManager.GetString("Layout_Colon_List", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Cards view.
        /// </summary>
        public static string Layout_Colon_Cards {
            get {
                return ResourceManager.GetString("Layout_Colon_Cards", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to SortStrategies.
        /// </summary>
        public static string SortStrategies {
            get {
                return ResourceManager.GetString("SortStrategies", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Copiers.
        /// </summary>
        public static string Copiers {
            get {
                return ResourceManager.GetString("Copiers", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Copying Capital.
        /// </summary>
        public static string Copying_Capital_Live {
            get {
                return ResourceManager.GetString("Copying_Capital_Live", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to SortBy.
        /// </summary>
        public static string SortBy {
            get {
                return ResourceManager.GetString("SortBy", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to cTrader Copy - Help.
        /// </summary>
        public static string Copy_cTraderCopyHelp {
            get {
                return ResourceManager.GetString("Copy_cTraderCopyHelp", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Send us a message.
        /// </summary>
        public static string Copy_SendUsAMessage {
            get {
                return ResourceManager.GetString("Copy_SendUsAMessage", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to {0}: Question about cTrader Copy.
        /// </summary>
        public static string Copy__0_QuestionAboutCTraderCopy {
            get {
                return ResourceManager.GetString("Copy__0_QuestionAboutCTraderCopy", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to I&apos;m contacting you with a question about cTrader Copy.
        /// 
        /// Please don&apos;t change the text below.
        /// This info will let us to provide you better care.
        /// 
        /// 
        /// Do not change the text between { }
        /// User email address: {0}
        /// cTID: {1}
        /// Trader login: {2}
        /// Cp-Platform: {3}
        /// Cp-Nickname: {4}.
        /// </summary>
        public static string Copy_HelpEmailBody_0_Email_1_UserId_2_TraderLogin_3_PlatformName_4_Nickname {
            get {
                return ResourceManager.GetString("Copy_HelpEmailBody_0_Email_1_UserId_2_TraderLogin_3_PlatformName_4_Nickname", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to No strategies found.
        /// </summary>
        public static string StrategyProvidersTabView_NoStrategiesFound {
            get {
                return ResourceManager.GetString("StrategyProvidersTabView_NoStrategiesFound", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Please adjust the filter settings to get broader search results.
        /// For instance there may be no live or demo CFD strategies with commission below $5 USD per $1 Mio volume.
        /// </summary>
        public static string StrategyProvidersTabView_NoStrategiesFoundPleaseAdjust {
            get {
                return ResourceManager.GetString("StrategyProvidersTabView_NoStrategiesFoundPleaseAdjust", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to All.
        /// </summary>
        public static string AllPeriod {
            get {
                return ResourceManager.GetString("AllPeriod", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to 1 Day.
        /// </summary>
        public static string LastDayPeriod {
            get {
                return ResourceManager.GetString("LastDayPeriod", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to 7 Days.
        /// </summary>
        public static string Last7DaysPeriod {
            get {
                return ResourceManager.GetString("Last7DaysPeriod", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to 30 Days.
        /// </summary>
        public static string Last30DaysPeriod {
            get {
                return ResourceManager.GetString("Last30DaysPeriod", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to 90 Days.
        /// </summary>
        public static string Last90DaysPeriod {
            get {
                return ResourceManager.GetString("Last90DaysPeriod", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to 180 Days.
        /// </summary>
        public static string Last180DaysPeriod {
            get {
                return ResourceManager.GetString("Last180DaysPeriod", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to 365 Days.
        /// </summary>
        public static string Last365DaysPeriod {
            get {
                return ResourceManager.GetString("Last365DaysPeriod", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Tap on the star icon to add strategy to favorites.
        /// </summary>
        public static string TapOnTheStarIconToAddStrategyToFavorites {
            get {
                return ResourceManager.GetString("TapOnTheStarIconToAddStrategyToFavorites", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to {0} was copied.
        /// </summary>
        public static string _0_WasCopiedToClipboard {
            get {
                return ResourceManager.GetString("_0_WasCopiedToClipboard", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to point.
        /// </summary>
        public static string descPoint {
            get {
                return ResourceManager.GetString("descPoint", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to descending.
        /// </summary>
        public static string descending {
            get {
                return ResourceManager.GetString("descending", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Strategies have been sorted by ROI in {0} order..
        /// </summary>
        public static string SortedByROI_0_ {
            get {
                return ResourceManager.GetString("SortedByROI_0_", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Strategies have been sorted by total value in {0} order..
        /// </summary>
        public static string StrategiesHaveBeenSortedByTotalValueIn_0_Order {
            get {
                return ResourceManager.GetString("StrategiesHaveBeenSortedByTotalValueIn_0_Order", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Strategies have been sorted by copiers in {0} order..
        /// </summary>
        public static string SortedByCopiers_0_ {
            get {
                return ResourceManager.GetString("SortedByCopiers_0_", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Strategies have been sorted by nominal value in {0} order..
        /// </summary>
        public static string SortedByNominalValue_0_ {
            get {
                return ResourceManager.GetString("SortedByNominalValue_0_", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Description.
        /// </summary>
        public static string Description {
            get {
                return ResourceManager.GetString("Description", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Use this link to manage cTID..
        /// </summary>
        public static string CurrentCIdDetailsViewModel_Manage_0 {
            get {
                return ResourceManager.GetString("CurrentCIdDetailsViewModel_Manage_0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Credentials.
        /// </summary>
        public static string Credentials {
            get {
                return ResourceManager.GetString("Credentials", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Active Sessions.
        /// </summary>
        public static string ManageAccountsView_ActiveSessions {
            get {
                return ResourceManager.GetString("ManageAccountsView_ActiveSessions", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to New Live Account.
        /// </summary>
        public static string ManageAccountsView_NewLiveAccount {
            get {
                return ResourceManager.GetString("ManageAccountsView_NewLiveAccount", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to New Demo Account.
        /// </summary>
        public static string ManageAccountsView_NewDemoAccount {
            get {
                return ResourceManager.GetString("ManageAccountsView_NewDemoAccount", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Used Margin: {0}.
        /// </summary>
        public static string UsedMarginColon_0_ {
            get {
                return ResourceManager.GetString("UsedMarginColon_0_", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to No Amendments.
        /// </summary>
        public static string NoAmendments {
            get {
                return ResourceManager.GetString("NoAmendments", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to to modify position from {0} {1} to {2} {3}.
        /// </summary>
        public static string ToModifyPositionFrom_0_1_to_2_3 {
            get {
                return ResourceManager.GetString("ToModifyPositionFrom_0_1_to_2_3", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Demo &amp; Full Member.
        /// </summary>
        public static string Copy_FullMemberBroker {
            get {
                return ResourceManager.GetString("Copy_FullMemberBroker", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Demo Member.
        /// </summary>
        public static string Copy_DemoMemberBroker {
            get {
                return ResourceManager.GetString("Copy_DemoMemberBroker", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Isolated Member.
        /// </summary>
        public static string Copy_IsolatedMemberBroker {
            get {
                return ResourceManager.GetString("Copy_IsolatedMemberBroker", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Guest.
        /// </summary>
        public static string Copy_GuestBroker {
            get {
                return ResourceManager.GetString("Copy_GuestBroker", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to You can Follow any Live or Demo accounts..
        /// </summary>
        public static string Copy_YouCanFollowAnyLiveOrDemoStrategy {
            get {
                return ResourceManager.GetString("Copy_YouCanFollowAnyLiveOrDemoStrategy", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to You can copy only Free strategies..
        /// </summary>
        public static string Copy_YouCanCopyOnlyFreeStrategies {
            get {
                return ResourceManager.GetString("Copy_YouCanCopyOnlyFreeStrategies", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to You can copy only strategy providers of the particular broker of this account..
        /// </summary>
        public static string Copy_YouCanCopyOnlyStrategyProvidersOfTheParticularBrokerOfThisAccount {
            get {
                return ResourceManager.GetString("Copy_YouCanCopyOnlyStrategyProvidersOfTheParticularBrokerOfThisAccount", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to You cannot copy any  strategies..
        /// </summary>
        public static string Copy_YouCannotCopyAnyStrategies {
            get {
                return ResourceManager.GetString("Copy_YouCannotCopyAnyStrategies", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Show account.
        /// </summary>
        public static string ShowAccount {
            get {
                return ResourceManager.GetString("ShowAccount", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Hide account.
        /// </summary>
        public static string HideAccount {
            get {
                return ResourceManager.GetString("HideAccount", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Account name.
        /// </summary>
        public static string AccountName {
            get {
                return ResourceManager.GetString("AccountName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to You chose to hide this account from your accounts list..
        /// </summary>
        public static string YouChoseToHideThisAccountFromYourAccountsList {
            get {
                return ResourceManager.GetString("YouChoseToHideThisAccountFromYourAccountsList", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Set custom name for your account.
        /// </summary>
        public static string SetCustomNameForYourAccount {
            get {
                return ResourceManager.GetString("SetCustomNameForYourAccount", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Create cTID: {0}.
        /// </summary>
        public static string CTID_Create_0 {
            get {
                return ResourceManager.GetString("CTID_Create_0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to I already have a cTID: {0}.
        /// </summary>
        public static string CTID_AlreadyHave_0 {
            get {
                return ResourceManager.GetString("CTID_AlreadyHave_0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Full member.
        /// </summary>
        public static string Copy_FullMember {
            get {
                return ResourceManager.GetString("Copy_FullMember", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Demo member.
        /// </summary>
        public static string Copy_DemoMember {
            get {
                return ResourceManager.GetString("Copy_DemoMember", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Isolated member.
        /// </summary>
        public static string Copy_IsolatedMember {
            get {
                return ResourceManager.GetString("Copy_IsolatedMember", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Active.
        /// </summary>
        public static string Copy_Active {
            get {
                return ResourceManager.GetString("Copy_Active", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Show Copied Strategies.
        /// </summary>
        public static string Copy_ShowCopiedStrategies {
            get {
                return ResourceManager.GetString("Copy_ShowCopiedStrategies", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to The strategy was removed by provider.
        /// </summary>
        public static string TheStrategyWasRemovedByProvider {
            get {
                return ResourceManager.GetString("TheStrategyWasRemovedByProvider", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Remove from list.
        /// </summary>
        public static string RemoveFromList {
            get {
                return ResourceManager.GetString("RemoveFromList", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to {0} - {1}.
        /// </summary>
        public static string SeparateByDash {
            get {
                return ResourceManager.GetString("SeparateByDash", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Demo &amp; Full Member - {0}.
        /// </summary>
        public static string Copy_FullMemberBrokerWithDescription {
            get {
                return ResourceManager.GetString("Copy_FullMemberBrokerWithDescription", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Demo Member - {0}.
        /// </summary>
        public static string Copy_DemoMemberBrokerWithDescription {
            get {
                return ResourceManager.GetString("Copy_DemoMemberBrokerWithDescription", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Isolated Member - {0}.
        /// </summary>
        public static string Copy_IsolatedMemberBrokerWithDescription {
            get {
                return ResourceManager.GetString("Copy_IsolatedMemberBrokerWithDescription", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Guest - {0}.
        /// </summary>
        public static string Copy_GuestBrokerWithDescription {
            get {
                return ResourceManager.GetString("Copy_GuestBrokerWithDescription", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Currently Copying.
        /// </summary>
        public static string CurrentlyCopying {
            get {
                return ResourceManager.GetString("CurrentlyCopying", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to All time Copied.
        /// </summary>
        public static string AllTimeCopied {
            get {
                return ResourceManager.GetString("AllTimeCopied", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to {0}, {1}.
        /// </summary>
        public static string MonthShort_YearFormat {
            get {
                return ResourceManager.GetString("MonthShort_YearFormat", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Netted or spread betting accounts are not allowed to be used as copier accounts..
        /// </summary>
        public static string Copy_NettedOrSpreadBettingAccountsAreNotAllowed {
            get {
                return ResourceManager.GetString("Copy_NettedOrSpreadBettingAccountsAreNotAllowed", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to From account.
        /// </summary>
        public static string FromAccount {
            get {
                return ResourceManager.GetString("FromAccount", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to From another account.
        /// </summary>
        public static string FromAnotherAccount {
            get {
                return ResourceManager.GetString("FromAnotherAccount", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Not enough funds. The amount must be equal or greater than {0}..
        /// </summary>
        public static string NotEnoughFundsTheAmountMustBeEqualOrGreaterThan_0_ {
            get {
                return ResourceManager.GetString("NotEnoughFundsTheAmountMustBeEqualOrGreaterThan_0_", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to The amount must be less or equal than {0}..
        /// </summary>
        public static string TheAmountMustBeLessOrEqualThan_0_ {
            get {
                return ResourceManager.GetString("TheAmountMustBeLessOrEqualThan_0_", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to The amount must be equal or greater than {0}..
        /// </summary>
        public static string TheAmountMustBeEqualOrGreaterThan_0_ {
            get {
                return ResourceManager.GetString("TheAmountMustBeEqualOrGreaterThan_0_", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to You don&apos;t have linked trading accounts available for copying..
        /// </summary>
        public static string YouDontHaveLinkedTradingAccountsAvailableForCopying {
            get {
                return ResourceManager.GetString("YouDontHaveLinkedTradingAccountsAvailableForCopying", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Guest.
        /// </summary>
        public static string Copy_GuestMember {
            get {
                return ResourceManager.GetString("Copy_GuestMember", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Can&apos;t open an email application. Please send an email to {0}..
        /// </summary>
        public static string Copy_CantOpenEmailApplication_0_ {
            get {
                return ResourceManager.GetString("Copy_CantOpenEmailApplication_0_", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Find Symbols.
        /// </summary>
        public static string FindSymbols {
            get {
                return ResourceManager.GetString("FindSymbols", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Aggregate.
        /// </summary>
        public static string Aggregate {
            get {
                return ResourceManager.GetString("Aggregate", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Balance Bar.
        /// </summary>
        public static string BalanceBar {
            get {
                return ResourceManager.GetString("BalanceBar", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to {0} resumed providing {1} strategy.
        /// </summary>
        public static string StrategyProviderResumedProviding_0_Strategy {
            get {
                return ResourceManager.GetString("StrategyProviderResumedProviding_0_Strategy", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to After withdrawal of funds your equity will be below equity stop loss level therefore Equity Stop Loss will be removed..
        /// </summary>
        public static string AfterWithdrawalOfFundsYourEquityWillBeBelowEquityStopLossLevelThereforeEquityStopLossWillBeRemoved {
            get {
                return ResourceManager.GetString("AfterWithdrawalOfFundsYourEquityWillBeBelowEquityStopLossLevelThereforeEquityStopLossWillBeRemoved", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to To account.
        /// </summary>
        public static string ToAccount {
            get {
                return ResourceManager.GetString("ToAccount", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to When you stop following a strategy your Equity Stop Loss will be removed..
        /// </summary>
        public static string WhenYouStopFollowingAStrategyYourEquityStopLossWillBeRemoved {
            get {
                return ResourceManager.GetString("WhenYouStopFollowingAStrategyYourEquityStopLossWillBeRemoved", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to You exceed maximum amount of favourites timeframes..
        /// </summary>
        public static string YouExceedMaximumAmountOfFavouritesTimeframes {
            get {
                return ResourceManager.GetString("YouExceedMaximumAmountOfFavouritesTimeframes", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to An error occurred. Please try again later. If the problem persist please contact support..
        /// </summary>
        public static string ErrorOccurredPleaseTryAgainLaterIfTheProblemPersistPleaseContactSupport {
            get {
                return ResourceManager.GetString("ErrorOccurredPleaseTryAgainLaterIfTheProblemPersistPleaseContactSupport", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to If cTrader ID account exists for &lt;{0}&gt;, password reset link will be sent to this email..
        /// </summary>
        public static string IfcTraderIdAccountExistsFor_0_PasswordResetLinkWillBeSentToYourEmail {
            get {
                return ResourceManager.GetString("IfcTraderIdAccountExistsFor_0_PasswordResetLinkWillBeSentToYourEmail", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Please enter your email, to reset your password..
        /// </summary>
        public static string PleaseEnterYourEmailToResetYourPassword {
            get {
                return ResourceManager.GetString("PleaseEnterYourEmailToResetYourPassword", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to All periods.
        /// </summary>
        public static string AllPeriods {
            get {
                return ResourceManager.GetString("AllPeriods", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Error Unable to locate media file.
        /// </summary>
        public static string ErrorUnableToLocateMediaFile {
            get {
                return ResourceManager.GetString("ErrorUnableToLocateMediaFile", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Loading more events...
        /// </summary>
        public static string LoadingMoreEvents {
            get {
                return ResourceManager.GetString("LoadingMoreEvents", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to The amount of unrealized Performance Fee that will be realized upon withdrawal of funds..
        /// </summary>
        public static string TheAmountOfUnrealizedPerformanceFeeThatWillBeRealizedUponWithdrawalOfFunds {
            get {
                return ResourceManager.GetString("TheAmountOfUnrealizedPerformanceFeeThatWillBeRealizedUponWithdrawalOfFunds", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to The amount of unrealized Management Fee that will be realized upon withdrawal of funds..
        /// </summary>
        public static string TheAmountOfUnrealizedManagementFeeThatWillBeRealizedUponWithdrawalOfFunds {
            get {
                return ResourceManager.GetString("TheAmountOfUnrealizedManagementFeeThatWillBeRealizedUponWithdrawalOfFunds", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Broker Service is inactive.
        /// </summary>
        public static string Copy_BrokerServiceIsInactive {
            get {
                return ResourceManager.GetString("Copy_BrokerServiceIsInactive", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Please contact your broker for more info..
        /// </summary>
        public static string Copy_PleaseContactYourBrokerForMoreInfo {
            get {
                return ResourceManager.GetString("Copy_PleaseContactYourBrokerForMoreInfo", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to You cannot copy any  strategies, because the Broker Service is inactive..
        /// </summary>
        public static string Copy_YouCannotCopyAnyStrategiesBecauseTheBrokerServiceIsInactive {
            get {
                return ResourceManager.GetString("Copy_YouCannotCopyAnyStrategiesBecauseTheBrokerServiceIsInactive", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to An error occurred, we apologize for the inconvenience..
        /// </summary>
        public static string AnErrorOccurredWeApologizeForTheInconvenience {
            get {
                return ResourceManager.GetString("AnErrorOccurredWeApologizeForTheInconvenience", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Change cTrader ID.
        /// </summary>
        public static string ChangeCTraderID {
            get {
                return ResourceManager.GetString("ChangeCTraderID", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Copy trading is disabled for your account. Please contact your broker  to get full access to cTrader Copy features..
        /// </summary>
        public static string Copy_CopyTradingIsDisabledForYourAccountPleaseContactYourBrokerToGetFullAccessToCTraderCopyFeatures {
            get {
                return ResourceManager.GetString("Copy_CopyTradingIsDisabledForYourAccountPleaseContactYourBrokerToGetFullAccessToCTraderCopyFeatures", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Edit Drawings.
        /// </summary>
        public static string EditDrawings {
            get {
                return ResourceManager.GetString("EditDrawings", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Quick access to Settings to make your chart trading the most convenient.
        /// </summary>
        public static string QuickAccessToSettingsToMakeYourChartTradingMostConvenient {
            get {
                return ResourceManager.GetString("QuickAccessToSettingsToMakeYourChartTradingMostConvenient", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Your favorite timeframes/periods.
        /// </summary>
        public static string YourFavoriteTimeframesPeriods {
            get {
                return ResourceManager.GetString("YourFavoriteTimeframesPeriods", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Shortly tap on Chart Period button to quickly switch between your favorites..
        /// </summary>
        public static string ShortlyTapOnChartPeriodButtonToQuicklySwitchBetweenYourFavorites {
            get {
                return ResourceManager.GetString("ShortlyTapOnChartPeriodButtonToQuicklySwitchBetweenYourFavorites", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to All chart periods.
        /// </summary>
        public static string AllChartPeriods {
            get {
                return ResourceManager.GetString("AllChartPeriods", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Tap and hold Chart Period button to choose timeframe, tick, Renko or range period from the full list of options and customize the list of your favorites..
        /// </summary>
        public static string TapAndHoldChartPeriodButtonToChooseTimeframeTickRenkoOrRangePeriodFromTheFullListOfOptionsAndCustomizeTheListOfYourFavorites {
            get {
                return ResourceManager.GetString("TapAndHoldChartPeriodButtonToChooseTimeframeTickRenkoOrRangePeriodFromTheFullListOfOptionsAndCustomizeTheListOfYourFavorites", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Chart rendering type.
        /// </summary>
        public static string ChartRenderingType {
            get {
                return ResourceManager.GetString("ChartRenderingType", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Select chart rendering type from Candles/ Bars/ Line/Dots or Area for preferred visualization..
        /// </summary>
        public static string SelectChartRenderingTypeFromCandlesBarsLineDotsOrAreaForPreferredVisualization {
            get {
                return ResourceManager.GetString("SelectChartRenderingTypeFromCandlesBarsLineDotsOrAreaForPreferredVisualization", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Add Indicators.
        /// </summary>
        public static string AddIndicators {
            get {
                return ResourceManager.GetString("AddIndicators", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Shortly tap on Indicators button to add Indicators from the list of recently used or find them by name..
        /// </summary>
        public static string ShortlyTapOnIndicatorsButtonToAddIndicatorsFromTheListOfRecentlyUsedOrFindThemByName {
            get {
                return ResourceManager.GetString("ShortlyTapOnIndicatorsButtonToAddIndicatorsFromTheListOfRecentlyUsedOrFindThemByName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Edit Indicators.
        /// </summary>
        public static string EditIndicators {
            get {
                return ResourceManager.GetString("EditIndicators", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Tap and hold Indicators button to adjust added  Indicators.
        /// </summary>
        public static string TapAndHoldIndicatorsButtonToAdjustAddedIndicators {
            get {
                return ResourceManager.GetString("TapAndHoldIndicatorsButtonToAdjustAddedIndicators", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Chart - Quick Trade.
        /// </summary>
        public static string ChartQuickTrade {
            get {
                return ResourceManager.GetString("ChartQuickTrade", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Advanced - New Order.
        /// </summary>
        public static string AdvancedNewOrder {
            get {
                return ResourceManager.GetString("AdvancedNewOrder", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Add Drawings.
        /// </summary>
        public static string AddDrawings {
            get {
                return ResourceManager.GetString("AddDrawings", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Shortly tap on Drawings button to quickly add a new drawing to the chart.
        /// </summary>
        public static string ShortlyTapOnDrawingsButtonToQuicklyAddANewDrawingToTheChart {
            get {
                return ResourceManager.GetString("ShortlyTapOnDrawingsButtonToQuicklyAddANewDrawingToTheChart", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Tap and hold Drawings button to customize added drawings.
        /// </summary>
        public static string TapAndHoldDrawingsButtonToCustomizeAddedDrawings {
            get {
                return ResourceManager.GetString("TapAndHoldDrawingsButtonToCustomizeAddedDrawings", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Chart settings.
        /// </summary>
        public static string ChartSettings {
            get {
                return ResourceManager.GetString("ChartSettings", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Skip.
        /// </summary>
        public static string Skip {
            get {
                return ResourceManager.GetString("Skip", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Done.
        /// </summary>
        public static string Done {
            get {
                return ResourceManager.GetString("Done", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Start.
        /// </summary>
        public static string Start {
            get {
                return ResourceManager.GetString("Start", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Later.
        /// </summary>
        public static string Later {
            get {
                return ResourceManager.GetString("Later", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to No Thanks.
        /// </summary>
        public static string NoThanks {
            get {
                return ResourceManager.GetString("NoThanks", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Improved chart panel.
        /// </summary>
        public static string ImprovedChartPanel {
            get {
                return ResourceManager.GetString("ImprovedChartPanel", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to New features have been added. Find out how to use them!.
        /// </summary>
        public static string NewFeaturesHaveBeenAddedFindOutHowToUseThem {
            get {
                return ResourceManager.GetString("NewFeaturesHaveBeenAddedFindOutHowToUseThem", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Buy Market on Open.
        /// </summary>
        public static string BuyMarketOnOpen {
            get {
                return ResourceManager.GetString("BuyMarketOnOpen", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Sell Market on Open.
        /// </summary>
        public static string SellMarketOnOpen {
            get {
                return ResourceManager.GetString("SellMarketOnOpen", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to This strategy has reached the maximum number of followers, and it is not possible for you to follow it at the moment..
        /// </summary>
        public static string ThisStrategyHasReachedTheMaximumNumberOfFollowersAndItIsNotPossibleForYouToFollowItAtTheMoment {
            get {
                return ResourceManager.GetString("ThisStrategyHasReachedTheMaximumNumberOfFollowersAndItIsNotPossibleForYouToFollowItAtTheMoment", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Enjoy your chart trading experience!.
        /// </summary>
        public static string EnjoyYourChartTradingExperience {
            get {
                return ResourceManager.GetString("EnjoyYourChartTradingExperience", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to If needed, you can always access the tooltips again in Chart Settings.
        /// </summary>
        public static string IfNeededYouCanAlwaysAccessTheTooltipsAgainInChartSettings {
            get {
                return ResourceManager.GetString("IfNeededYouCanAlwaysAccessTheTooltipsAgainInChartSettings", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Account name should contain less than {0} symbols and can contain latin letters, numbers and dash..
        /// </summary>
        public static string AccountNameShouldContainLessThan_0_Symbols {
            get {
                return ResourceManager.GetString("AccountNameShouldContainLessThan_0_Symbols", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Processing ....
        /// </summary>
        public static string Processing_Ellipsis {
            get {
                return ResourceManager.GetString("Processing_Ellipsis", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Min Investment Data Not Available.
        /// </summary>
        public static string MinInvestmentValueNotAvailable {
            get {
                return ResourceManager.GetString("MinInvestmentValueNotAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Unfortunately minimum investment data is not available from your broker..
        /// </summary>
        public static string MinInvestmentValueNotAvailable_WarningMessage {
            get {
                return ResourceManager.GetString("MinInvestmentValueNotAvailable_WarningMessage", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Failed to load trendbars. Please check your internet connection..
        /// </summary>
        public static string MainThreadChartHangingRequestsWarning_FailedToLoadTrendbarsPleaseCheckYourInternetConnection {
            get {
                return ResourceManager.GetString("MainThreadChartHangingRequestsWarning_FailedToLoadTrendbarsPleaseCheckYourInternetConnection", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Send Troubleshooting Info.
        /// </summary>
        public static string MainThreadChartHangingRequestsWarning_SendTroubleshootingInfo {
            get {
                return ResourceManager.GetString("MainThreadChartHangingRequestsWarning_SendTroubleshootingInfo", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Chart Loading Issue.
        /// </summary>
        public static string MainThreadChartHangingRequestsWarning_Title {
            get {
                return ResourceManager.GetString("MainThreadChartHangingRequestsWarning_Title", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Unrealized currency conversion fee.
        /// </summary>
        public static string UnrealizedCurrencyConversionFee {
            get {
                return ResourceManager.GetString("UnrealizedCurrencyConversionFee", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Currency conversion fee.
        /// </summary>
        public static string CurrencyConversionFee {
            get {
                return ResourceManager.GetString("CurrencyConversionFee", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Single Tap.
        /// </summary>
        public static string SingleTap_Default {
            get {
                return ResourceManager.GetString("SingleTap_Default", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Single tap with confirmation.
        /// </summary>
        public static string SingleTapWithConfirmation {
            get {
                return ResourceManager.GetString("SingleTapWithConfirmation", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Double Tap.
        /// </summary>
        public static string DoubleTap {
            get {
                return ResourceManager.GetString("DoubleTap", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Quick trade mode.
        /// </summary>
        public static string QuickTradeMode {
            get {
                return ResourceManager.GetString("QuickTradeMode", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Single tap mode: Trade quickly by tapping the chart to instantly create a quick trade based on the tap location (above/below current price)..
        /// </summary>
        public static string QuickTradeSettings_SingleTapModeDescription {
            get {
                return ResourceManager.GetString("QuickTradeSettings_SingleTapModeDescription", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Single tap with confirmation: Trade quickly by tapping the chart twice: the first tap shows a confirmation screen with quick trade info, and the second tap confirms/creates the quick trade..
        /// </summary>
        public static string QuickTradeSettings_SingleTapWithConfirmationModeDescription {
            get {
                return ResourceManager.GetString("QuickTradeSettings_SingleTapWithConfirmationModeDescription", resourceCulture);
            }
        }
    }
}
