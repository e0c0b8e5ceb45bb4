namespace Mobile.LocalizedStrings {
    public partial class MobileStrings {
        
        /// <summary>
        ///   Looks up a localized string similar to {0} {1} {2} of {3}.
        /// </summary>
        public static string _0_1_2_of_3_ {
            get {
                return ResourceManager.GetString("_0_1_2_of_3_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} {1} of {2}.
        /// </summary>
        public static string _0_1_of_2_ {
            get {
                return ResourceManager.GetString("_0_1_of_2_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} hours ago.
        /// </summary>
        public static string _0_HoursPassed {
            get {
                return ResourceManager.GetString("_0_HoursPassed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} mins ago.
        /// </summary>
        public static string _0_MinsPassed {
            get {
                return ResourceManager.GetString("_0_MinsPassed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} position closed.
        /// </summary>
        public static string _0_PositionClosed {
            get {
                return ResourceManager.GetString("_0_PositionClosed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} position modified.
        /// </summary>
        public static string _0_PositionModified {
            get {
                return ResourceManager.GetString("_0_PositionModified", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Account not found.
        /// </summary>
        public static string AccountNotFound {
            get {
                return ResourceManager.GetString("AccountNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Accounts shared by me.
        /// </summary>
        public static string AccountsSharedByMe {
            get {
                return ResourceManager.GetString("AccountsSharedByMe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Accounts shared with me.
        /// </summary>
        public static string AccountsSharedWithMe {
            get {
                return ResourceManager.GetString("AccountsSharedWithMe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add drawing.
        /// </summary>
        public static string AddDrawing {
            get {
                return ResourceManager.GetString("AddDrawing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Advanced account settings.
        /// </summary>
        public static string AdvancedAccountSettings {
            get {
                return ResourceManager.GetString("AdvancedAccountSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Affected symbols.
        /// </summary>
        public static string AffectedSymbols {
            get {
                return ResourceManager.GetString("AffectedSymbols", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The End User License Agreement has been updated..
        /// </summary>
        public static string AgreementConfirm_EndUserLicenseAgreementHasBeenUpdated {
            get {
                return ResourceManager.GetString("AgreementConfirm_EndUserLicenseAgreementHasBeenUpdated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to More details.
        /// </summary>
        public static string AgreementConfirm_MoreDetails {
            get {
                return ResourceManager.GetString("AgreementConfirm_MoreDetails", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Our EULA for miriNex has been updated..
        /// </summary>
        public static string AgreementConfirm_OurEulaForMiriNexHasBeenUpdated {
            get {
                return ResourceManager.GetString("AgreementConfirm_OurEulaForMiriNexHasBeenUpdated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All.
        /// </summary>
        public static string All {
            get {
                return ResourceManager.GetString("All", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Apr.
        /// </summary>
        public static string Apr {
            get {
                return ResourceManager.GetString("Apr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ask.
        /// </summary>
        public static string Ask {
            get {
                return ResourceManager.GetString("Ask", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Aug.
        /// </summary>
        public static string Aug {
            get {
                return ResourceManager.GetString("Aug", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Average trade.
        /// </summary>
        public static string BacktestingView_AverageTrade {
            get {
                return ResourceManager.GetString("BacktestingView_AverageTrade", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Largest losing trade.
        /// </summary>
        public static string BacktestingView_LargestLoosingTrade {
            get {
                return ResourceManager.GetString("BacktestingView_LargestLoosingTrade", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Largest winning trade.
        /// </summary>
        public static string BacktestingView_LargestWinningTrade {
            get {
                return ResourceManager.GetString("BacktestingView_LargestWinningTrade", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Net profit.
        /// </summary>
        public static string BacktestingView_NetProfit {
            get {
                return ResourceManager.GetString("BacktestingView_NetProfit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Profit factor.
        /// </summary>
        public static string BacktestingView_ProfitFactor {
            get {
                return ResourceManager.GetString("BacktestingView_ProfitFactor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Total trades.
        /// </summary>
        public static string BacktestingView_TotalTrades {
            get {
                return ResourceManager.GetString("BacktestingView_TotalTrades", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Chart of the day.
        /// </summary>
        public static string BbspTarget_ChartOfTheDay {
            get {
                return ResourceManager.GetString("BbspTarget_ChartOfTheDay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Conviction: {0}.
        /// </summary>
        public static string BbspTarget_Conviction_0 {
            get {
                return ResourceManager.GetString("BbspTarget_Conviction_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Good.
        /// </summary>
        public static string BbspTarget_Good {
            get {
                return ResourceManager.GetString("BbspTarget_Good", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Low.
        /// </summary>
        public static string BbspTarget_Low {
            get {
                return ResourceManager.GetString("BbspTarget_Low", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Neutral direction.
        /// </summary>
        public static string BbspTarget_NeutralDirection {
            get {
                return ResourceManager.GetString("BbspTarget_NeutralDirection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Introducing Broker request.
        /// </summary>
        public static string BecomeIntroductionBrokerViewModel_IntroductionBrokerRequestTitle {
            get {
                return ResourceManager.GetString("BecomeIntroductionBrokerViewModel_IntroductionBrokerRequestTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Request Introducing Broker status.
        /// </summary>
        public static string BecomeIntroductionBrokerViewModel_RequestIntroductionBrokerStatus {
            get {
                return ResourceManager.GetString("BecomeIntroductionBrokerViewModel_RequestIntroductionBrokerStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your request has been sent to the broker. Please wait for confirmation..
        /// </summary>
        public static string BecomeIntroductionBrokerViewModel_RequestToBrokerIsSentPleaseWaitForConfirmation {
            get {
                return ResourceManager.GetString("BecomeIntroductionBrokerViewModel_RequestToBrokerIsSentPleaseWaitForConfirmation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Works only for Live accounts.
        /// </summary>
        public static string BecomeIntroductionBrokerViewModel_WorksOnlyForLiveAccounts {
            get {
                return ResourceManager.GetString("BecomeIntroductionBrokerViewModel_WorksOnlyForLiveAccounts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your request is pending approval..
        /// </summary>
        public static string BecomeIntroductionBrokerViewModel_YourRequestIsPendingApproval {
            get {
                return ResourceManager.GetString("BecomeIntroductionBrokerViewModel_YourRequestIsPendingApproval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bid.
        /// </summary>
        public static string Bid {
            get {
                return ResourceManager.GetString("Bid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Blotter.
        /// </summary>
        public static string BlotterAppName {
            get {
                return ResourceManager.GetString("BlotterAppName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Blotter is temporarily unavailable. Error code: {0}.
        /// </summary>
        public static string BlotterIsTemporarilyUnavailableErrorCode_0 {
            get {
                return ResourceManager.GetString("BlotterIsTemporarilyUnavailableErrorCode_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} {1}, {2} ({3}).
        /// </summary>
        public static string BlotterThisYearTime {
            get {
                return ResourceManager.GetString("BlotterThisYearTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} {1} {2}, {3} ({4}).
        /// </summary>
        public static string BlotterTimeWithYear {
            get {
                return ResourceManager.GetString("BlotterTimeWithYear", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bold.
        /// </summary>
        public static string Bold {
            get {
                return ResourceManager.GetString("Bold", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ratio: {0} per lot.
        /// </summary>
        public static string BonusesTabViewModel_LotsRatio_0 {
            get {
                return ResourceManager.GetString("BonusesTabViewModel_LotsRatio_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ratio: {0}.
        /// </summary>
        public static string BonusesTabViewModel_Ratio_0 {
            get {
                return ResourceManager.GetString("BonusesTabViewModel_Ratio_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bottom left.
        /// </summary>
        public static string BottomLeft {
            get {
                return ResourceManager.GetString("BottomLeft", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bottom right.
        /// </summary>
        public static string BottomRight {
            get {
                return ResourceManager.GetString("BottomRight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Buy.
        /// </summary>
        public static string Buy {
            get {
                return ResourceManager.GetString("Buy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Buy Limit.
        /// </summary>
        public static string BuyLimit {
            get {
                return ResourceManager.GetString("BuyLimit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Buy Stop.
        /// </summary>
        public static string BuyStop {
            get {
                return ResourceManager.GetString("BuyStop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        public static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel all.
        /// </summary>
        public static string CancelAll {
            get {
                return ResourceManager.GetString("CancelAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} {1} of {2} at {3} (OID {4}).
        /// </summary>
        public static string CancelOrder_0_1_of_2_at_3_OID_4 {
            get {
                return ResourceManager.GetString("CancelOrder_0_1_of_2_at_3_OID_4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot log in to {0}. It should become available again soon..
        /// </summary>
        public static string CannotLoginInto_0_ItShouldBecomeAvailable {
            get {
                return ResourceManager.GetString("CannotLoginInto_0_ItShouldBecomeAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} (Shared).
        /// </summary>
        public static string ChannelSharedFormat {
            get {
                return ResourceManager.GetString("ChannelSharedFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Area.
        /// </summary>
        public static string Chart_Area {
            get {
                return ResourceManager.GetString("Chart_Area", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Chart colour settings.
        /// </summary>
        public static string ChartColourSettings {
            get {
                return ResourceManager.GetString("ChartColourSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Chat.
        /// </summary>
        public static string ChatAppName {
            get {
                return ResourceManager.GetString("ChatAppName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Close.
        /// </summary>
        public static string Close {
            get {
                return ResourceManager.GetString("Close", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Close positions ({0}).
        /// </summary>
        public static string CloseFilteredPositionsViewModel_ClosePositions_0 {
            get {
                return ResourceManager.GetString("CloseFilteredPositionsViewModel_ClosePositions_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} {1} of {2} (PID {3}).
        /// </summary>
        public static string ClosePosition_0_1_of_2_PID_3 {
            get {
                return ResourceManager.GetString("ClosePosition_0_1_of_2_PID_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Close positions.
        /// </summary>
        public static string ClosePositions {
            get {
                return ResourceManager.GetString("ClosePositions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Closing.
        /// </summary>
        public static string Closing {
            get {
                return ResourceManager.GetString("Closing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select colour.
        /// </summary>
        public static string ColorDialogService_SelectColor {
            get {
                return ResourceManager.GetString("ColorDialogService_SelectColor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Comment.
        /// </summary>
        public static string Comment {
            get {
                return ResourceManager.GetString("Comment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Commission.
        /// </summary>
        public static string Commission {
            get {
                return ResourceManager.GetString("Commission", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Confirm.
        /// </summary>
        public static string Confirm {
            get {
                return ResourceManager.GetString("Confirm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Confirm order.
        /// </summary>
        public static string ConfirmOrder {
            get {
                return ResourceManager.GetString("ConfirmOrder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connection error.
        /// </summary>
        public static string ConnectionError {
            get {
                return ResourceManager.GetString("ConnectionError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Coordinate 1.
        /// </summary>
        public static string Coordinate1 {
            get {
                return ResourceManager.GetString("Coordinate1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Coordinate 2.
        /// </summary>
        public static string Coordinate2 {
            get {
                return ResourceManager.GetString("Coordinate2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Coordinate A.
        /// </summary>
        public static string Coordinate_A {
            get {
                return ResourceManager.GetString("Coordinate_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Coordinate B.
        /// </summary>
        public static string Coordinate_B {
            get {
                return ResourceManager.GetString("Coordinate_B", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Coordinate C.
        /// </summary>
        public static string Coordinate_C {
            get {
                return ResourceManager.GetString("Coordinate_C", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Coordinates.
        /// </summary>
        public static string Coordinates {
            get {
                return ResourceManager.GetString("Coordinates", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The amount of funds that will be added from the selected account to the copy trading account..
        /// </summary>
        public static string Copy_AddFunds_AmountInfoMessage {
            get {
                return ResourceManager.GetString("Copy_AddFunds_AmountInfoMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Funds were not added to the {0} strategy: there is not enough balance on account {1}..
        /// </summary>
        public static string Copy_AddFunds_Failed_NotEnoughBalanceTemplate {
            get {
                return ResourceManager.GetString("Copy_AddFunds_Failed_NotEnoughBalanceTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Funds were not added to the {0} strategy because of an error. Please try again later..
        /// </summary>
        public static string Copy_AddFunds_Failed_UnspecifiedErrorTemplate {
            get {
                return ResourceManager.GetString("Copy_AddFunds_Failed_UnspecifiedErrorTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Funds added.
        /// </summary>
        public static string Copy_AddFunds_FundsAdded {
            get {
                return ResourceManager.GetString("Copy_AddFunds_FundsAdded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} {1} successfully added from account {2} to the {3} strategy..
        /// </summary>
        public static string Copy_AddFunds_FundsAddedMessageTemplate {
            get {
                return ResourceManager.GetString("Copy_AddFunds_FundsAddedMessageTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Funds not added.
        /// </summary>
        public static string Copy_AddFunds_FundsNotAdded {
            get {
                return ResourceManager.GetString("Copy_AddFunds_FundsNotAdded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copying of the {0} strategy cannot be stopped at the moment. Please try again later..
        /// </summary>
        public static string Copy_CannotStopCopying_0_Template {
            get {
                return ResourceManager.GetString("Copy_CannotStopCopying_0_Template", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot stop copying.
        /// </summary>
        public static string Copy_CannotStopCopyingTitle {
            get {
                return ResourceManager.GetString("Copy_CannotStopCopyingTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copying started.
        /// </summary>
        public static string Copy_CopyingStarted {
            get {
                return ResourceManager.GetString("Copy_CopyingStarted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You have stopped copying the {0} strategy..
        /// </summary>
        public static string Copy_CopyingStopped_0_Template {
            get {
                return ResourceManager.GetString("Copy_CopyingStopped_0_Template", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copying stopped.
        /// </summary>
        public static string Copy_CopyingStoppedTitle {
            get {
                return ResourceManager.GetString("Copy_CopyingStoppedTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Equity is the current value of your copy trading account, including the unrealised profit and loss of open positions..
        /// </summary>
        public static string Copy_EquityInfoButton {
            get {
                return ResourceManager.GetString("Copy_EquityInfoButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to remove funds from your copy trading account {0}..
        /// </summary>
        public static string Copy_FundsNotRemoved_FailedToRemoveFundsFromYourCopyTradingAccount__0 {
            get {
                return ResourceManager.GetString("Copy_FundsNotRemoved_FailedToRemoveFundsFromYourCopyTradingAccount__0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There are not enough funds on your copy trading account {0}..
        /// </summary>
        public static string Copy_FundsNotRemoved_NotEnoughFundsOnYourCopyTradingAccount__0 {
            get {
                return ResourceManager.GetString("Copy_FundsNotRemoved_NotEnoughFundsOnYourCopyTradingAccount__0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} {1} successfully removed from account {2} of the {3} strategy..
        /// </summary>
        public static string Copy_FundsRemoved__0__1__Successfully_FromAccount__2__The__3__Strategy {
            get {
                return ResourceManager.GetString("Copy_FundsRemoved__0__1__Successfully_FromAccount__2__The__3__Strategy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The management fee is charged by the strategy provider as a yearly percentage of your investment..
        /// </summary>
        public static string Copy_ManagementFeeInfoButton {
            get {
                return ResourceManager.GetString("Copy_ManagementFeeInfoButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The performance fee is charged by the strategy provider as a percentage of the profit above the high-water mark..
        /// </summary>
        public static string Copy_PerformanceFeeInfoButton {
            get {
                return ResourceManager.GetString("Copy_PerformanceFeeInfoButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The amount of funds that will be returned from the copy trading account to the selected account..
        /// </summary>
        public static string Copy_RemoveFundsInfoButton {
            get {
                return ResourceManager.GetString("Copy_RemoveFundsInfoButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The amount exceeds the maximum allowed value..
        /// </summary>
        public static string Copy_TheAmountExceedsTheMaxAllowedValue {
            get {
                return ResourceManager.GetString("Copy_TheAmountExceedsTheMaxAllowedValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You have successfully started copying the {0} strategy..
        /// </summary>
        public static string Copy_YouHaveSuccessfullyStartedCopying_0_Strategy {
            get {
                return ResourceManager.GetString("Copy_YouHaveSuccessfullyStartedCopying_0_Strategy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copy.
        /// </summary>
        public static string CopyAppName {
            get {
                return ResourceManager.GetString("CopyAppName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copy commissions for the {0} strategy have been withdrawn from your {1} copy trading account {2}..
        /// </summary>
        public static string CopyCommissionsFor_0_StrategyHaveBeenWithdrawnFromYour_1_CopyTrading_Account_2 {
            get {
                return ResourceManager.GetString("CopyCommissionsFor_0_StrategyHaveBeenWithdrawnFromYour_1_CopyTrading_Account_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copy commissions from your {0} strategy have been deposited into your {1} account {2}..
        /// </summary>
        public static string CopyCommissionsFromYour_0_StrategyHaveBeenDepositedIntoYour_1_Account_2 {
            get {
                return ResourceManager.GetString("CopyCommissionsFromYour_0_StrategyHaveBeenDepositedIntoYour_1_Account_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Favorites.
        /// </summary>
        public static string Favorites {
            get {
                return ResourceManager.GetString("Favorites", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Strategies.
        /// </summary>
        public static string Strategies {
            get {
                return ResourceManager.GetString("Strategies", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copying.
        /// </summary>
        public static string Copying {
            get {
                return ResourceManager.GetString("Copying", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copy trading account.
        /// </summary>
        public static string CopyTradingAccount {
            get {
                return ResourceManager.GetString("CopyTradingAccount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not create an account (error code 2)..
        /// </summary>
        public static string CouldNotCreateAccountErrorCode2 {
            get {
                return ResourceManager.GetString("CouldNotCreateAccountErrorCode2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not create a demo account. If the problem persists, please contact support..
        /// </summary>
        public static string CouldNotCreateDemoAccountIfTheProblemPersistsPleaseContactSupport {
            get {
                return ResourceManager.GetString("CouldNotCreateDemoAccountIfTheProblemPersistsPleaseContactSupport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create price alert.
        /// </summary>
        public static string CreatePriceAlert {
            get {
                return ResourceManager.GetString("CreatePriceAlert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create trading account.
        /// </summary>
        public static string CreateTradingAccountMenu {
            get {
                return ResourceManager.GetString("CreateTradingAccountMenu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to cTrader EULA.
        /// </summary>
        public static string CtraderEula {
            get {
                return ResourceManager.GetString("CtraderEula", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Currency.
        /// </summary>
        public static string Currency {
            get {
                return ResourceManager.GetString("Currency", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Current investment.
        /// </summary>
        public static string CurrentInvestment {
            get {
                return ResourceManager.GetString("CurrentInvestment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dec.
        /// </summary>
        public static string Dec {
            get {
                return ResourceManager.GetString("Dec", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Demo.
        /// </summary>
        public static string Demo {
            get {
                return ResourceManager.GetString("Demo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Deposit.
        /// </summary>
        public static string DepositAppName {
            get {
                return ResourceManager.GetString("DepositAppName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Deselect all symbols.
        /// </summary>
        public static string DeselectAllSymbols {
            get {
                return ResourceManager.GetString("DeselectAllSymbols", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Direction.
        /// </summary>
        public static string Direction {
            get {
                return ResourceManager.GetString("Direction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Distance.
        /// </summary>
        public static string Distance {
            get {
                return ResourceManager.GetString("Distance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Double position.
        /// </summary>
        public static string DoublePosition {
            get {
                return ResourceManager.GetString("DoublePosition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} {1} of {2} (PID {3}).
        /// </summary>
        public static string DoublePosition_0_1_of_2_PID_3 {
            get {
                return ResourceManager.GetString("DoublePosition_0_1_of_2_PID_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Drawings of default shape and size appear on the chart..
        /// </summary>
        public static string DrawingsDefaultShapeAndSizeAppearOnTheChart {
            get {
                return ResourceManager.GetString("DrawingsDefaultShapeAndSizeAppearOnTheChart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New watchlist name.
        /// </summary>
        public static string DuplicatePopularMarketWatchlistDialogView_NewWatchlistName {
            get {
                return ResourceManager.GetString("DuplicatePopularMarketWatchlistDialogView_NewWatchlistName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This watchlist is read-only.
        /// </summary>
        public static string DuplicatePopularMarketWatchlistDialogView_ThisWatchlistIsReadOnly {
            get {
                return ResourceManager.GetString("DuplicatePopularMarketWatchlistDialogView_ThisWatchlistIsReadOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The &quot;{0}&quot; watchlist is read-only and cannot be modified. Enter a name to create a copy of it..
        /// </summary>
        public static string DuplicatePopularMarketWatchlistDialogViewModel_WatchlistIsReadOnlyAndCannotBeModified {
            get {
                return ResourceManager.GetString("DuplicatePopularMarketWatchlistDialogViewModel_WatchlistIsReadOnlyAndCannotBeModified", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Duration.
        /// </summary>
        public static string Duration {
            get {
                return ResourceManager.GetString("Duration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Email.
        /// </summary>
        public static string Email {
            get {
                return ResourceManager.GetString("Email", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your email {0} is not confirmed..
        /// </summary>
        public static string EmailAlerts_EmailNotConfirmedTemplate {
            get {
                return ResourceManager.GetString("EmailAlerts_EmailNotConfirmedTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Send confirmation link.
        /// </summary>
        public static string EmailAlerts_SendConfirmationLink {
            get {
                return ResourceManager.GetString("EmailAlerts_SendConfirmationLink", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Email (max 5 symbols).
        /// </summary>
        public static string EmailMax5Sym {
            get {
                return ResourceManager.GetString("EmailMax5Sym", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter email or miriNex ID.
        /// </summary>
        public static string EnterEmailOrMiriNexId {
            get {
                return ResourceManager.GetString("EnterEmailOrMiriNexId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Entry price.
        /// </summary>
        public static string EntryPrice {
            get {
                return ResourceManager.GetString("EntryPrice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Equity Stop Loss.
        /// </summary>
        public static string EquityStopLoss {
            get {
                return ResourceManager.GetString("EquityStopLoss", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Equity Stop Loss for the {0} strategy is set at the level of {1} {2}..
        /// </summary>
        public static string EquityStopLossFor_0_StrategySetAtTheLevelOf_1_2 {
            get {
                return ResourceManager.GetString("EquityStopLossFor_0_StrategySetAtTheLevelOf_1_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Equity Stop Loss not set.
        /// </summary>
        public static string EquityStopLossNotSet {
            get {
                return ResourceManager.GetString("EquityStopLossNotSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Equity Stop Loss removed.
        /// </summary>
        public static string EquityStopLossRemoved {
            get {
                return ResourceManager.GetString("EquityStopLossRemoved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Equity Stop Loss set.
        /// </summary>
        public static string EquityStopLossSet {
            get {
                return ResourceManager.GetString("EquityStopLossSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Equity Stop Loss triggered.
        /// </summary>
        public static string EquityStopLossTriggered {
            get {
                return ResourceManager.GetString("EquityStopLossTriggered", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error!.
        /// </summary>
        public static string Error_WithExclamationPoint {
            get {
                return ResourceManager.GetString("Error_WithExclamationPoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Equity Stop Loss for the {0} strategy was successfully removed..
        /// </summary>
        public static string ESLStrings_EquityStopLossFor_0_StrategySuccessfullyRemoved {
            get {
                return ResourceManager.GetString("ESLStrings_EquityStopLossFor_0_StrategySuccessfullyRemoved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to set the Equity Stop Loss for the {0} strategy: invalid threshold level..
        /// </summary>
        public static string ESLStrings_FailedToSetTheEquityStopLossFor_0_StrategyInvalidThresholdLevel {
            get {
                return ResourceManager.GetString("ESLStrings_FailedToSetTheEquityStopLossFor_0_StrategyInvalidThresholdLevel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Expiration date.
        /// </summary>
        public static string ExpirationDate {
            get {
                return ResourceManager.GetString("ExpirationDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to set the Equity Stop Loss for the {0} strategy: unknown error..
        /// </summary>
        public static string FailedToSetTheEquityStopLossFor_0_StrategyUnknownError {
            get {
                return ResourceManager.GetString("FailedToSetTheEquityStopLossFor_0_StrategyUnknownError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Feb.
        /// </summary>
        public static string Feb {
            get {
                return ResourceManager.GetString("Feb", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fees.
        /// </summary>
        public static string Fees {
            get {
                return ResourceManager.GetString("Fees", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Deposit now to start trading.
        /// </summary>
        public static string FluidOnboardingRibbon_DepositNowToStartTrading {
            get {
                return ResourceManager.GetString("FluidOnboardingRibbon_DepositNowToStartTrading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Funds not removed.
        /// </summary>
        public static string FundsNotRemoved {
            get {
                return ResourceManager.GetString("FundsNotRemoved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Funds removed.
        /// </summary>
        public static string FundsRemoved {
            get {
                return ResourceManager.GetString("FundsRemoved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Got it.
        /// </summary>
        public static string GotIt {
            get {
                return ResourceManager.GetString("GotIt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Go to Copy.
        /// </summary>
        public static string GoToCopy {
            get {
                return ResourceManager.GetString("GoToCopy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to GSL.
        /// </summary>
        public static string GSL {
            get {
                return ResourceManager.GetString("GSL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Guaranteed Stop Loss.
        /// </summary>
        public static string GuaranteedStopLoss {
            get {
                return ResourceManager.GetString("GuaranteedStopLoss", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hedging.
        /// </summary>
        public static string Hedging {
            get {
                return ResourceManager.GetString("Hedging", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to We detected that you use Hide My Email for your miriNex ID. Some features require a real email address..
        /// </summary>
        public static string HideMyEmailformiriNexIDDetectedText {
            get {
                return ResourceManager.GetString("HideMyEmailformiriNexIDDetectedText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Higher than or equal to.
        /// </summary>
        public static string HigherThanOrEqualTo {
            get {
                return ResourceManager.GetString("HigherThanOrEqualTo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to History.
        /// </summary>
        public static string History {
            get {
                return ResourceManager.GetString("History", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to History filter.
        /// </summary>
        public static string HistoryFilter {
            get {
                return ResourceManager.GetString("HistoryFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to In {0} mins.
        /// </summary>
        public static string In_0_Mins {
            get {
                return ResourceManager.GetString("In_0_Mins", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add new indicator.
        /// </summary>
        public static string Indicators_AddNewIndicator {
            get {
                return ResourceManager.GetString("Indicators_AddNewIndicator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please remove some indicators before adding new ones..
        /// </summary>
        public static string Indicators_PleaseRemoveSomeIndicatorsBeforeAddingNewOnes {
            get {
                return ResourceManager.GetString("Indicators_PleaseRemoveSomeIndicatorsBeforeAddingNewOnes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Indicator titles.
        /// </summary>
        public static string IndicatorTitles {
            get {
                return ResourceManager.GetString("IndicatorTitles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to In less than 1 min.
        /// </summary>
        public static string InLessThanOneMin {
            get {
                return ResourceManager.GetString("InLessThanOneMin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The signal link is invalid or has expired..
        /// </summary>
        public static string InvalidSignalLinkBody {
            get {
                return ResourceManager.GetString("InvalidSignalLinkBody", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid signal link.
        /// </summary>
        public static string InvalidSignalLinkTitle {
            get {
                return ResourceManager.GetString("InvalidSignalLinkTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Italic.
        /// </summary>
        public static string Italic {
            get {
                return ResourceManager.GetString("Italic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Jan.
        /// </summary>
        public static string Jan {
            get {
                return ResourceManager.GetString("Jan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Jul.
        /// </summary>
        public static string Jul {
            get {
                return ResourceManager.GetString("Jul", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Jun.
        /// </summary>
        public static string Jun {
            get {
                return ResourceManager.GetString("Jun", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Just now.
        /// </summary>
        public static string JustNow {
            get {
                return ResourceManager.GetString("JustNow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Keep me logged in.
        /// </summary>
        public static string KeepMeLoggedIn {
            get {
                return ResourceManager.GetString("KeepMeLoggedIn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Language.
        /// </summary>
        public static string Language {
            get {
                return ResourceManager.GetString("Language", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Take profit level should be greater than entry price..
        /// </summary>
        public static string LanmeTorLevelShouldBeGreaterThanEntryPrice {
            get {
                return ResourceManager.GetString("LanmeTorLevelShouldBeGreaterThanEntryPrice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Take profit level should be lower than entry price..
        /// </summary>
        public static string LanmeTorLevelShouldBeLowerThanEntryPrice {
            get {
                return ResourceManager.GetString("LanmeTorLevelShouldBeLowerThanEntryPrice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last trade date.
        /// </summary>
        public static string LastTradeDate {
            get {
                return ResourceManager.GetString("LastTradeDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A password reset link has been sent to your email..
        /// </summary>
        public static string LcgResetPasswordView_PasswordResetLinkHasBeenSentToYourEmail {
            get {
                return ResourceManager.GetString("LcgResetPasswordView_PasswordResetLinkHasBeenSentToYourEmail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please enter your {0} email.
        /// </summary>
        public static string LcgResetPasswordView_PleaseEnterYour_0_Email {
            get {
                return ResourceManager.GetString("LcgResetPasswordView_PleaseEnterYour_0_Email", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Leverage.
        /// </summary>
        public static string Leverage {
            get {
                return ResourceManager.GetString("Leverage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Leverage change request.
        /// </summary>
        public static string LeverageChangeRequest {
            get {
                return ResourceManager.GetString("LeverageChangeRequest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Limit.
        /// </summary>
        public static string Limit {
            get {
                return ResourceManager.GetString("Limit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Link is copied to clipboard.
        /// </summary>
        public static string LinkIsCopiedToClipboard {
            get {
                return ResourceManager.GetString("LinkIsCopiedToClipboard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Link sent.
        /// </summary>
        public static string LinkSent {
            get {
                return ResourceManager.GetString("LinkSent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Link to {0} cTrader.
        /// </summary>
        public static string LinkTo__0__cTrader {
            get {
                return ResourceManager.GetString("LinkTo__0__cTrader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Live.
        /// </summary>
        public static string Live {
            get {
                return ResourceManager.GetString("Live", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Live chat.
        /// </summary>
        public static string LiveChat {
            get {
                return ResourceManager.GetString("LiveChat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading.
        /// </summary>
        public static string Loading {
            get {
                return ResourceManager.GetString("Loading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Losing trades.
        /// </summary>
        public static string LosingTrades {
            get {
                return ResourceManager.GetString("LosingTrades", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lower than or equal to.
        /// </summary>
        public static string LowerThanOrEqualTo {
            get {
                return ResourceManager.GetString("LowerThanOrEqualTo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Magnet.
        /// </summary>
        public static string Magnet {
            get {
                return ResourceManager.GetString("Magnet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Make sure you have the correct permissions for this action and restart the application..
        /// </summary>
        public static string MakeSureYouHaveTheCorrectPermissionsForThisActionAndRestartTheApplication {
            get {
                return ResourceManager.GetString("MakeSureYouHaveTheCorrectPermissionsForThisActionAndRestartTheApplication", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New trading account.
        /// </summary>
        public static string ManageAccountsView_NewTradingAccount {
            get {
                return ResourceManager.GetString("ManageAccountsView_NewTradingAccount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manage profile.
        /// </summary>
        public static string ManageProfile {
            get {
                return ResourceManager.GetString("ManageProfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manage trading accounts.
        /// </summary>
        public static string ManageTradingAccountsMenu {
            get {
                return ResourceManager.GetString("ManageTradingAccountsMenu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manual drawing.
        /// </summary>
        public static string ManualDrawing {
            get {
                return ResourceManager.GetString("ManualDrawing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mar.
        /// </summary>
        public static string Mar {
            get {
                return ResourceManager.GetString("Mar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Market.
        /// </summary>
        public static string Market {
            get {
                return ResourceManager.GetString("Market", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Max {0} decimal digits allowed.
        /// </summary>
        public static string Max_0_DecimalDigitsIsAllowed {
            get {
                return ResourceManager.GetString("Max_0_DecimalDigitsIsAllowed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to May.
        /// </summary>
        public static string MayShort {
            get {
                return ResourceManager.GetString("MayShort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nothing to change.
        /// </summary>
        public static string ModifyOrderCommand_NothingToChange {
            get {
                return ResourceManager.GetString("ModifyOrderCommand_NothingToChange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not allowed to increase risk for positions with Guaranteed Stop Loss..
        /// </summary>
        public static string ModifyPosition_NotAllowedToIncreaseRiskForPositionsWithGuaranteedStopLoss {
            get {
                return ResourceManager.GetString("ModifyPosition_NotAllowedToIncreaseRiskForPositionsWithGuaranteedStopLoss", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your request to amend protection failed with the error: not allowed to increase risk for positions with Guaranteed Stop Loss..
        /// </summary>
        public static string ModifyPositionCommandError_YourRequestToAmendProtectionFailedWithErrorNotAllowedToIncreaseRiskForPositionsWithGuaranteedStopLoss {
            get {
                return ResourceManager.GetString("ModifyPositionCommandError_YourRequestToAmendProtectionFailedWithErrorNotAllowedToIncreaseRiskForPositionsWithGuaranteedStopLoss", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Netting.
        /// </summary>
        public static string Netting {
            get {
                return ResourceManager.GetString("Netting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No.
        /// </summary>
        public static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No internet connection.
        /// </summary>
        public static string NoInternetConnection {
            get {
                return ResourceManager.GetString("NoInternetConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No, keep it.
        /// </summary>
        public static string NoKeepIt {
            get {
                return ResourceManager.GetString("NoKeepIt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No user found for this email or cTrader ID..
        /// </summary>
        public static string NoUserFoundForThisEmailCTraderID {
            get {
                return ResourceManager.GetString("NoUserFoundForThisEmailCTraderID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nov.
        /// </summary>
        public static string Nov {
            get {
                return ResourceManager.GetString("Nov", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Oct.
        /// </summary>
        public static string Oct {
            get {
                return ResourceManager.GetString("Oct", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This app version is no longer supported. Please update..
        /// </summary>
        public static string OldAppVersionIsNotSupportedAnymorePleaseUpdate {
            get {
                return ResourceManager.GetString("OldAppVersionIsNotSupportedAnymorePleaseUpdate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 1 hour ago.
        /// </summary>
        public static string OneHourPassed {
            get {
                return ResourceManager.GetString("OneHourPassed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open deal.
        /// </summary>
        public static string OpenDeal {
            get {
                return ResourceManager.GetString("OpenDeal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open demo account.
        /// </summary>
        public static string OpenDemoAccount {
            get {
                return ResourceManager.GetString("OpenDemoAccount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open live account.
        /// </summary>
        public static string OpenLiveAccount {
            get {
                return ResourceManager.GetString("OpenLiveAccount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Order expired.
        /// </summary>
        public static string OrderExpired {
            get {
                return ResourceManager.GetString("OrderExpired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Market on open.
        /// </summary>
        public static string Orders_MarketOnOpen {
            get {
                return ResourceManager.GetString("Orders_MarketOnOpen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Other.
        /// </summary>
        public static string Other {
            get {
                return ResourceManager.GetString("Other", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Partner Center.
        /// </summary>
        public static string PartnerCenter {
            get {
                return ResourceManager.GetString("PartnerCenter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to remove protection from this order?.
        /// </summary>
        public static string PendingOrderProtection_RemoveProtectionConfirmationMessage {
            get {
                return ResourceManager.GetString("PendingOrderProtection_RemoveProtectionConfirmationMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Order not filled at {0}.
        /// </summary>
        public static string PendingOrderShortTradingNotAllowed_OrderNotFilledAt_0 {
            get {
                return ResourceManager.GetString("PendingOrderShortTradingNotAllowed_OrderNotFilledAt_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your order to {0} {1} of {2} has failed because short trading is not allowed..
        /// </summary>
        public static string PendingOrderShortTradingNotAllowed_YourOrderTo_0_1_of_2_HasFailed {
            get {
                return ResourceManager.GetString("PendingOrderShortTradingNotAllowed_YourOrderTo_0_1_of_2_HasFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Phone.
        /// </summary>
        public static string Phone {
            get {
                return ResourceManager.GetString("Phone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Place new {0} market order for {1} of {2} on {3} {4} ({5}) account?.
        /// </summary>
        public static string PlaceNew_0_MarketOrderFor_1_Of_2_On_3_4_5_Account {
            get {
                return ResourceManager.GetString("PlaceNew_0_MarketOrderFor_1_Of_2_On_3_4_5_Account", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please check your internet connection and try again..
        /// </summary>
        public static string PleaseCheckYourInternetConnectionAndTryAgain {
            get {
                return ResourceManager.GetString("PleaseCheckYourInternetConnectionAndTryAgain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Point-by-point drawings are set up to the desired shape..
        /// </summary>
        public static string PointByPointDrawingsSetUpToDesiredShape {
            get {
                return ResourceManager.GetString("PointByPointDrawingsSetUpToDesiredShape", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Position protection was triggered.
        /// </summary>
        public static string PositionProtectionWasTriggered {
            get {
                return ResourceManager.GetString("PositionProtectionWasTriggered", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Price.
        /// </summary>
        public static string Price {
            get {
                return ResourceManager.GetString("Price", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Condition.
        /// </summary>
        public static string PriceAlerts_Condition {
            get {
                return ResourceManager.GetString("PriceAlerts_Condition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Price levels.
        /// </summary>
        public static string PriceLevels {
            get {
                return ResourceManager.GetString("PriceLevels", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gross profit.
        /// </summary>
        public static string Protection_GrossProfit {
            get {
                return ResourceManager.GetString("Protection_GrossProfit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gross profit: {0}.
        /// </summary>
        public static string Protection_GrossProfit_0 {
            get {
                return ResourceManager.GetString("Protection_GrossProfit_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove protection.
        /// </summary>
        public static string Protection_RemoveProtectionConfirmationTitle {
            get {
                return ResourceManager.GetString("Protection_RemoveProtectionConfirmationTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not available for limited risk accounts.
        /// </summary>
        public static string QuickTradeSettingsTabView_NotAvailableForLimitedRiskAccounts {
            get {
                return ResourceManager.GetString("QuickTradeSettingsTabView_NotAvailableForLimitedRiskAccounts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rank.
        /// </summary>
        public static string Rank {
            get {
                return ResourceManager.GetString("Rank", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recently used.
        /// </summary>
        public static string RecentlyUsed {
            get {
                return ResourceManager.GetString("RecentlyUsed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Direct referrals.
        /// </summary>
        public static string ReferTab_DirectReferrals {
            get {
                return ResourceManager.GetString("ReferTab_DirectReferrals", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Second level referrals.
        /// </summary>
        public static string ReferTab_SecondLevelReferrals {
            get {
                return ResourceManager.GetString("ReferTab_SecondLevelReferrals", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Yours.
        /// </summary>
        public static string ReferTab_Your {
            get {
                return ResourceManager.GetString("ReferTab_Your", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove protection for the selected position (PID {0})?.
        /// </summary>
        public static string RemoveProtectionForTheSelectedPositionPID {
            get {
                return ResourceManager.GetString("RemoveProtectionForTheSelectedPositionPID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restart copying.
        /// </summary>
        public static string RestartCopying {
            get {
                return ResourceManager.GetString("RestartCopying", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The requested funds were added, but copying of the strategy failed to start..
        /// </summary>
        public static string RestartCopyingRequestedFundsWereAddedButCopyingOfStrategyFailedToStart {
            get {
                return ResourceManager.GetString("RestartCopyingRequestedFundsWereAddedButCopyingOfStrategyFailedToStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reverse position.
        /// </summary>
        public static string ReversePosition {
            get {
                return ResourceManager.GetString("ReversePosition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} {1} of {2} (PID {3}).
        /// </summary>
        public static string ReversePosition_0_1_of_2_PID_3 {
            get {
                return ResourceManager.GetString("ReversePosition_0_1_of_2_PID_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to sec.
        /// </summary>
        public static string Sec {
            get {
                return ResourceManager.GetString("Sec", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select.
        /// </summary>
        public static string Select {
            get {
                return ResourceManager.GetString("Select", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select account.
        /// </summary>
        public static string SelectAccount {
            get {
                return ResourceManager.GetString("SelectAccount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select all symbols.
        /// </summary>
        public static string SelectAllSymbols {
            get {
                return ResourceManager.GetString("SelectAllSymbols", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select investment.
        /// </summary>
        public static string SelectInvestment {
            get {
                return ResourceManager.GetString("SelectInvestment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sell.
        /// </summary>
        public static string Sell {
            get {
                return ResourceManager.GetString("Sell", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sell Limit.
        /// </summary>
        public static string SellLimit {
            get {
                return ResourceManager.GetString("SellLimit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sell Stop.
        /// </summary>
        public static string SellStop {
            get {
                return ResourceManager.GetString("SellStop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Send.
        /// </summary>
        public static string Send {
            get {
                return ResourceManager.GetString("Send", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sep.
        /// </summary>
        public static string Sep {
            get {
                return ResourceManager.GetString("Sep", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Timeframe for spark charts.
        /// </summary>
        public static string Settings_TimeframeForSparkCharts {
            get {
                return ResourceManager.GetString("Settings_TimeframeForSparkCharts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Share.
        /// </summary>
        public static string Share {
            get {
                return ResourceManager.GetString("Share", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Share {0} strategy link to.
        /// </summary>
        public static string Share_0_StrategyLinkTo {
            get {
                return ResourceManager.GetString("Share_0_StrategyLinkTo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Share access.
        /// </summary>
        public static string SharedAccess_ShareAccess {
            get {
                return ResourceManager.GetString("SharedAccess_ShareAccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Share a link to the cTrader app with your friends.
        /// </summary>
        public static string ShareLinkTocTraderAppWithYourFriends {
            get {
                return ResourceManager.GetString("ShareLinkTocTraderAppWithYourFriends", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Share.
        /// </summary>
        public static string ShareMenu {
            get {
                return ResourceManager.GetString("ShareMenu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show prices.
        /// </summary>
        public static string ShowPrices {
            get {
                return ResourceManager.GetString("ShowPrices", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Size.
        /// </summary>
        public static string Size_ForTextSize {
            get {
                return ResourceManager.GetString("Size_ForTextSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Something went wrong. Please try again. If the problem still persists, contact your broker..
        /// </summary>
        public static string SomethingWentWrongPleaseTryAgainIfProblemStillPersistContactYourBroker {
            get {
                return ResourceManager.GetString("SomethingWentWrongPleaseTryAgainIfProblemStillPersistContactYourBroker", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stop.
        /// </summary>
        public static string Stop {
            get {
                return ResourceManager.GetString("Stop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stop Limit.
        /// </summary>
        public static string StopLimit {
            get {
                return ResourceManager.GetString("StopLimit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stop Loss / Take Profit.
        /// </summary>
        public static string StopLossLanmeTor {
            get {
                return ResourceManager.GetString("StopLossLanmeTor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stop loss level should be greater than ask..
        /// </summary>
        public static string StopLossLevelShouldBeGreaterThanAsk {
            get {
                return ResourceManager.GetString("StopLossLevelShouldBeGreaterThanAsk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stop loss level should be greater than entry price..
        /// </summary>
        public static string StopLossLevelShouldBeGreaterThanEntryPrice {
            get {
                return ResourceManager.GetString("StopLossLevelShouldBeGreaterThanEntryPrice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stop loss level should be lower than bid..
        /// </summary>
        public static string StopLossLevelShouldBeLowerThanBid {
            get {
                return ResourceManager.GetString("StopLossLevelShouldBeLowerThanBid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stop loss level should be lower than entry price..
        /// </summary>
        public static string StopLossLevelShouldBeLowerThanEntryPrice {
            get {
                return ResourceManager.GetString("StopLossLevelShouldBeLowerThanEntryPrice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Strategy.
        /// </summary>
        public static string Strategy {
            get {
                return ResourceManager.GetString("Strategy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Strategy name.
        /// </summary>
        public static string StrategyName {
            get {
                return ResourceManager.GetString("StrategyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Filter strategies.
        /// </summary>
        public static string StrategyProvidersFilterViewModel_FilterStrategies {
            get {
                return ResourceManager.GetString("StrategyProvidersFilterViewModel_FilterStrategies", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Strong.
        /// </summary>
        public static string Strong {
            get {
                return ResourceManager.GetString("Strong", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Switch to this account.
        /// </summary>
        public static string SwitchToThisAccount {
            get {
                return ResourceManager.GetString("SwitchToThisAccount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to disabled.
        /// </summary>
        public static string SymbolStatusMessageViewModel_Disabled {
            get {
                return ResourceManager.GetString("SymbolStatusMessageViewModel_Disabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to limited.
        /// </summary>
        public static string SymbolStatusMessageViewModel_Limited {
            get {
                return ResourceManager.GetString("SymbolStatusMessageViewModel_Limited", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0}: trading is {1}.
        /// </summary>
        public static string SymbolStatusMessageViewModel_MessageTemplate {
            get {
                return ResourceManager.GetString("SymbolStatusMessageViewModel_MessageTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Classic view.
        /// </summary>
        public static string TabletMainPanelClassicView {
            get {
                return ResourceManager.GetString("TabletMainPanelClassicView", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Expand to full screen.
        /// </summary>
        public static string TabletMainPanelExpandToFullScreen {
            get {
                return ResourceManager.GetString("TabletMainPanelExpandToFullScreen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tap the + button to add a new indicator to the chart.
        /// </summary>
        public static string TapPlusButtonToAddNewIndicatorToTheChart {
            get {
                return ResourceManager.GetString("TapPlusButtonToAddNewIndicatorToTheChart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Target settings.
        /// </summary>
        public static string TargetSettings {
            get {
                return ResourceManager.GetString("TargetSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Technical error.
        /// </summary>
        public static string TechnicalError {
            get {
                return ResourceManager.GetString("TechnicalError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A technical error occurred (code 4). Please try again later..
        /// </summary>
        public static string TechnicalErrorCode4Description {
            get {
                return ResourceManager.GetString("TechnicalErrorCode4Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Terms and conditions.
        /// </summary>
        public static string TermsAndConditions {
            get {
                return ResourceManager.GetString("TermsAndConditions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Text.
        /// </summary>
        public static string TextAsSubject {
            get {
                return ResourceManager.GetString("TextAsSubject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Equity Stop Loss for the {0} strategy was triggered..
        /// </summary>
        public static string TheEquityStopLossFor__0__StrategyWasTriggered {
            get {
                return ResourceManager.GetString("TheEquityStopLossFor__0__StrategyWasTriggered", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The take profit of your {0} position for {1} of {2} was triggered. Order filled at VWAP {3}..
        /// </summary>
        public static string TheLanmeTorOfYour_0_PositionFor_1_Of_2_WasTriggeredOrderFilledAtVwap_3 {
            get {
                return ResourceManager.GetString("TheLanmeTorOfYour_0_PositionFor_1_Of_2_WasTriggeredOrderFilledAtVwap_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The maximum value is {0}.
        /// </summary>
        public static string TheMaximumValueIs_0 {
            get {
                return ResourceManager.GetString("TheMaximumValueIs_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The minimum value is {0}.
        /// </summary>
        public static string TheMinimumValueIs_0 {
            get {
                return ResourceManager.GetString("TheMinimumValueIs_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The size of your {0} position of {1} was decreased to {2}..
        /// </summary>
        public static string TheSizeOfYour_0_PositionOf_1_WasDecreasedTo_2 {
            get {
                return ResourceManager.GetString("TheSizeOfYour_0_PositionOf_1_WasDecreasedTo_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The size of your {0} position of {1} was increased to {2}..
        /// </summary>
        public static string TheSizeOfYour_0_PositionOf_1_WasIncreasedTo_2 {
            get {
                return ResourceManager.GetString("TheSizeOfYour_0_PositionOf_1_WasIncreasedTo_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The stop loss of your {0} position for {1} of {2} was triggered. Order filled at VWAP {3}..
        /// </summary>
        public static string TheStopLossOfYour_0_PositionFor_1_Of_2_WasTriggeredOrderFilledAtVwap_3 {
            get {
                return ResourceManager.GetString("TheStopLossOfYour_0_PositionFor_1_Of_2_WasTriggeredOrderFilledAtVwap_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The value must be within the range of 0 to {0}..
        /// </summary>
        public static string TheValueMustBeWithinTheRangeOfZeroTo_0 {
            get {
                return ResourceManager.GetString("TheValueMustBeWithinTheRangeOfZeroTo_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The value should be a multiple of {0}.
        /// </summary>
        public static string TheValueShouldBeAMultipleOf_0 {
            get {
                return ResourceManager.GetString("TheValueShouldBeAMultipleOf_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The value should be greater than zero..
        /// </summary>
        public static string TheValueShouldBeGreaterThanZero {
            get {
                return ResourceManager.GetString("TheValueShouldBeGreaterThanZero", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The value should not be empty..
        /// </summary>
        public static string TheValueShouldNotBeEmpty {
            get {
                return ResourceManager.GetString("TheValueShouldNotBeEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Time levels.
        /// </summary>
        public static string TimeLevels {
            get {
                return ResourceManager.GetString("TimeLevels", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Top left.
        /// </summary>
        public static string TopLeft {
            get {
                return ResourceManager.GetString("TopLeft", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Top right.
        /// </summary>
        public static string TopRight {
            get {
                return ResourceManager.GetString("TopRight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Total.
        /// </summary>
        public static string Total {
            get {
                return ResourceManager.GetString("Total", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TP.
        /// </summary>
        public static string TP {
            get {
                return ResourceManager.GetString("TP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Trade.
        /// </summary>
        public static string TradeAppName {
            get {
                return ResourceManager.GetString("TradeAppName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disconnected.
        /// </summary>
        public static string TradeCommand_DISCONNECTED {
            get {
                return ResourceManager.GetString("TradeCommand_DISCONNECTED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Trading for this account has been disabled. Please contact your broker..
        /// </summary>
        public static string TradeOrderCommandExtensions_TradingForThisAccountHasBeenDisabledPleaseContactYourBroker {
            get {
                return ResourceManager.GetString("TradeOrderCommandExtensions_TradingForThisAccountHasBeenDisabledPleaseContactYourBroker", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The take profit of position with ID {0} was triggered. Order filled at VWAP {1}..
        /// </summary>
        public static string TradePopupsSupervisorBase_TheLanmeTorOfPositionWithID_0_WasTriggeredOrderFilledAtVWAP_1 {
            get {
                return ResourceManager.GetString("TradePopupsSupervisorBase_TheLanmeTorOfPositionWithID_0_WasTriggeredOrderFilledAtVWAP_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The stop loss of position with ID {0} was triggered. Order filled at VWAP {1}..
        /// </summary>
        public static string TradePopupsSupervisorBase_TheStopLossOfPositionWithID_0_WasTriggeredOrderFilledAtVWAP_1 {
            get {
                return ResourceManager.GetString("TradePopupsSupervisorBase_TheStopLossOfPositionWithID_0_WasTriggeredOrderFilledAtVWAP_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The trade side of your {0} position for {1} of {2} was changed to {3}..
        /// </summary>
        public static string TradeSideOfYour_0_PositionFor_1_Of_2_WasChangedTo_3 {
            get {
                return ResourceManager.GetString("TradeSideOfYour_0_PositionFor_1_Of_2_WasChangedTo_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Average pips.
        /// </summary>
        public static string TradeStatistic_AveragePips {
            get {
                return ResourceManager.GetString("TradeStatistic_AveragePips", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Average trade duration.
        /// </summary>
        public static string TradeStatistic_AverageTradeDuration {
            get {
                return ResourceManager.GetString("TradeStatistic_AverageTradeDuration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Total pips.
        /// </summary>
        public static string TradeStatistic_TotalPips {
            get {
                return ResourceManager.GetString("TradeStatistic_TotalPips", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Volume traded.
        /// </summary>
        public static string TradeStatistic_VolumeTraded {
            get {
                return ResourceManager.GetString("TradeStatistic_VolumeTraded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The average number of pips won or lost per trade..
        /// </summary>
        public static string TradeStatisticItem_AveragePipsToolTip {
            get {
                return ResourceManager.GetString("TradeStatisticItem_AveragePipsToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The average net profit or loss per trade..
        /// </summary>
        public static string TradeStatistics_AverageTradeTooltip {
            get {
                return ResourceManager.GetString("TradeStatistics_AverageTradeTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The total commission paid for all trades..
        /// </summary>
        public static string TradeStatistics_CommissionTooltip {
            get {
                return ResourceManager.GetString("TradeStatistics_CommissionTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Largest losing trade.
        /// </summary>
        public static string TradeStatistics_LargestLoosingTrade {
            get {
                return ResourceManager.GetString("TradeStatistics_LargestLoosingTrade", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The largest profit made on a single trade..
        /// </summary>
        public static string TradeStatistics_LargestWinningTradeTooltip {
            get {
                return ResourceManager.GetString("TradeStatistics_LargestWinningTradeTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The number of trades closed with a loss..
        /// </summary>
        public static string TradeStatistics_LosingTradesTooltip {
            get {
                return ResourceManager.GetString("TradeStatistics_LosingTradesTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The total profit minus the total loss, including commissions and swaps..
        /// </summary>
        public static string TradeStatistics_NetProfitTooltip {
            get {
                return ResourceManager.GetString("TradeStatistics_NetProfitTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The gross profit divided by the gross loss..
        /// </summary>
        public static string TradeStatistics_ProfitFactorTooltip {
            get {
                return ResourceManager.GetString("TradeStatistics_ProfitFactorTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The total number of closed trades..
        /// </summary>
        public static string TradeStatistics_TotalTradesTooltip {
            get {
                return ResourceManager.GetString("TradeStatistics_TotalTradesTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The number of trades closed with a profit..
        /// </summary>
        public static string TradeStatistics_WinningTradesTooltip {
            get {
                return ResourceManager.GetString("TradeStatistics_WinningTradesTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Base asset.
        /// </summary>
        public static string TradeWatch_BaseAsset {
            get {
                return ResourceManager.GetString("TradeWatch_BaseAsset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quote asset.
        /// </summary>
        public static string TradeWatch_QuoteAsset {
            get {
                return ResourceManager.GetString("TradeWatch_QuoteAsset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Buy Stop Limit.
        /// </summary>
        public static string TradeWatch_TradeCommandBuyStopLimit {
            get {
                return ResourceManager.GetString("TradeWatch_TradeCommandBuyStopLimit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sell Stop Limit.
        /// </summary>
        public static string TradeWatch_TradeCommandSellStopLimit {
            get {
                return ResourceManager.GetString("TradeWatch_TradeCommandSellStopLimit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Close only for this account.
        /// </summary>
        public static string Trading_CloseOnlyForAccount {
            get {
                return ResourceManager.GetString("Trading_CloseOnlyForAccount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Deleting order.
        /// </summary>
        public static string Trading_DeletingOrder {
            get {
                return ResourceManager.GetString("Trading_DeletingOrder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Deleting your order with ID {0}....
        /// </summary>
        public static string Trading_DeletingYourOrderWithID_0_ {
            get {
                return ResourceManager.GetString("Trading_DeletingYourOrderWithID_0_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Insufficient funds.
        /// </summary>
        public static string Trading_InsufficientFunds {
            get {
                return ResourceManager.GetString("Trading_InsufficientFunds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Limited risk accounts are not supported for this market..
        /// </summary>
        public static string Trading_LrAccountsAreNotSupportedForThisMarket {
            get {
                return ResourceManager.GetString("Trading_LrAccountsAreNotSupportedForThisMarket", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Markets closed.
        /// </summary>
        public static string Trading_MarketsClosed {
            get {
                return ResourceManager.GetString("Trading_MarketsClosed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Modifying your order with ID {0}....
        /// </summary>
        public static string Trading_ModifyingYourOrderWithID_0 {
            get {
                return ResourceManager.GetString("Trading_ModifyingYourOrderWithID_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Modifying your position with PID {0}....
        /// </summary>
        public static string Trading_ModifyingYourPositionWithPID_0 {
            get {
                return ResourceManager.GetString("Trading_ModifyingYourPositionWithPID_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Order deleted.
        /// </summary>
        public static string Trading_OrderDeleted {
            get {
                return ResourceManager.GetString("Trading_OrderDeleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Order execution error.
        /// </summary>
        public static string Trading_OrderExecutionError {
            get {
                return ResourceManager.GetString("Trading_OrderExecutionError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Order filled at {0}.
        /// </summary>
        public static string Trading_OrderFilledAt_0 {
            get {
                return ResourceManager.GetString("Trading_OrderFilledAt_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Order modification.
        /// </summary>
        public static string Trading_OrderModification {
            get {
                return ResourceManager.GetString("Trading_OrderModification", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Order modified.
        /// </summary>
        public static string Trading_OrderModified {
            get {
                return ResourceManager.GetString("Trading_OrderModified", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Order not filled.
        /// </summary>
        public static string Trading_OrderNotFilled {
            get {
                return ResourceManager.GetString("Trading_OrderNotFilled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Order placed at {0}.
        /// </summary>
        public static string Trading_OrderPlacedAt_0 {
            get {
                return ResourceManager.GetString("Trading_OrderPlacedAt_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Order request.
        /// </summary>
        public static string Trading_OrderRequest {
            get {
                return ResourceManager.GetString("Trading_OrderRequest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Order partially filled at {0}.
        /// </summary>
        public static string Trading_PartialOrderFilledAt_0 {
            get {
                return ResourceManager.GetString("Trading_PartialOrderFilledAt_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Position modification.
        /// </summary>
        public static string Trading_PositionModification {
            get {
                return ResourceManager.GetString("Trading_PositionModification", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Position modified.
        /// </summary>
        public static string Trading_PositionModified {
            get {
                return ResourceManager.GetString("Trading_PositionModified", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The position with PID {0} was successfully modified..
        /// </summary>
        public static string Trading_ThePositionWithPID_0_WasSuccessfullyModified {
            get {
                return ResourceManager.GetString("Trading_ThePositionWithPID_0_WasSuccessfullyModified", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The symbol is absent or still loading..
        /// </summary>
        public static string Trading_TheSymbolsAbsentOrLoadingNow {
            get {
                return ResourceManager.GetString("Trading_TheSymbolsAbsentOrLoadingNow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Trading for this account is disabled..
        /// </summary>
        public static string Trading_TradingForThisAccountIsDisabled {
            get {
                return ResourceManager.GetString("Trading_TradingForThisAccountIsDisabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your {0} {1} order for {2} of {3} at {4} was successfully placed. Order ID: {5}..
        /// </summary>
        public static string Trading_Your_0__1_OrderFor_2_Of_3_At_4_WasSuccessfullyPlacedOrderID_5_ {
            get {
                return ResourceManager.GetString("Trading_Your_0__1_OrderFor_2_Of_3_At_4_WasSuccessfullyPlacedOrderID_5_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your market range order to {0} {1} of {2} was not filled. The criteria you set were not met..
        /// </summary>
        public static string Trading_YourMarketRangeOrderTo_0_1_of_2_WasNotFilledTheCriteriaYouSetWasNotMet {
            get {
                return ResourceManager.GetString("Trading_YourMarketRangeOrderTo_0_1_of_2_WasNotFilledTheCriteriaYouSetWasNotMet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your order with ID {0} has expired..
        /// </summary>
        public static string Trading_YourOrderWithID_0_has_expired {
            get {
                return ResourceManager.GetString("Trading_YourOrderWithID_0_has_expired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your order with ID {0} was successfully deleted..
        /// </summary>
        public static string Trading_YourOrderWithID_0_WasSuccessfullyDeleted {
            get {
                return ResourceManager.GetString("Trading_YourOrderWithID_0_WasSuccessfullyDeleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your request to {0} {1} of {2} is being filled..
        /// </summary>
        public static string Trading_YourRequestTo_0_1_Of_2_IsBeingFilled {
            get {
                return ResourceManager.GetString("Trading_YourRequestTo_0_1_Of_2_IsBeingFilled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your request to {0} {1} of {2} was filled at VWAP {3}.
        /// </summary>
        public static string Trading_YourRequestTo_0_1_Of_2_WasFilledAtVWAP_3_ {
            get {
                return ResourceManager.GetString("Trading_YourRequestTo_0_1_Of_2_WasFilledAtVWAP_3_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your request to {0} {1} of {2} was partially filled ({3}) at VWAP {4}..
        /// </summary>
        public static string Trading_YourRequestTo_0_1_Of_2_WasPartialyFilledAtVWAP_3_ {
            get {
                return ResourceManager.GetString("Trading_YourRequestTo_0_1_Of_2_WasPartialyFilledAtVWAP_3_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your request to {0} {1} order for {2} of {3} at {4} is being placed..
        /// </summary>
        public static string Trading_YourRequestTo_0__1_OrderFor_2_Of_3_At_4_IsBeingPlaced {
            get {
                return ResourceManager.GetString("Trading_YourRequestTo_0__1_OrderFor_2_Of_3_At_4_IsBeingPlaced", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your request to close {0} of {1} from position is being filled..
        /// </summary>
        public static string Trading_YourRequestToClose_0_Of_1_FromPositionIsBeingFilled {
            get {
                return ResourceManager.GetString("Trading_YourRequestToClose_0_Of_1_FromPositionIsBeingFilled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your request to close {0} of {1} from position was filled at VWAP {2}..
        /// </summary>
        public static string Trading_YourRequestToClose_0_Of_1_FromPositionWasFilledAtVWAP_2_ {
            get {
                return ResourceManager.GetString("Trading_YourRequestToClose_0_Of_1_FromPositionWasFilledAtVWAP_2_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your request to close position {0} of {1} is being filled..
        /// </summary>
        public static string Trading_YourRequestToClosePosition_0_Of_1_IsBeingFilled {
            get {
                return ResourceManager.GetString("Trading_YourRequestToClosePosition_0_Of_1_IsBeingFilled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your request to close position {0} of {1} was filled at VWAP {2}..
        /// </summary>
        public static string Trading_YourRequestToClosePosition_0_Of_1_WasFilledAtVWAP_2_ {
            get {
                return ResourceManager.GetString("Trading_YourRequestToClosePosition_0_Of_1_WasFilledAtVWAP_2_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your request to close position {0} of {1} was partially filled ({2}) at VWAP {3}..
        /// </summary>
        public static string Trading_YourRequestToClosePosition_0_Of_1_WasPartiallyFilledAtVWAP_2_ {
            get {
                return ResourceManager.GetString("Trading_YourRequestToClosePosition_0_Of_1_WasPartiallyFilledAtVWAP_2_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your request to delete order with ID {0} was not successful due to a technical error. Please try again..
        /// </summary>
        public static string Trading_YourRequestToDeleteOrderWithID_0_WasNotSuccessfulDueToATechnicalErrorPleaseTryAgain {
            get {
                return ResourceManager.GetString("Trading_YourRequestToDeleteOrderWithID_0_WasNotSuccessfulDueToATechnicalErrorPleaseTryAgain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your request to modify order OID {0} failed with the error: {1}..
        /// </summary>
        public static string Trading_YourRequestToModifyOrderOID_0_FailedWithError_1_ {
            get {
                return ResourceManager.GetString("Trading_YourRequestToModifyOrderOID_0_FailedWithError_1_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your request to set take profit for position with ID {0} was successfully placed..
        /// </summary>
        public static string Trading_YourRequestToSetLanmeTorForPositionWithId_0_WasSuccessfullyPlaced {
            get {
                return ResourceManager.GetString("Trading_YourRequestToSetLanmeTorForPositionWithId_0_WasSuccessfullyPlaced", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your request to set stop loss for position with ID {0} was successfully placed..
        /// </summary>
        public static string Trading_YourRequestToSetStopLossForPositionWithId_0_WasSuccessfullyPlaced {
            get {
                return ResourceManager.GetString("Trading_YourRequestToSetStopLossForPositionWithId_0_WasSuccessfullyPlaced", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Trading accounts.
        /// </summary>
        public static string TradingAccounts {
            get {
                return ResourceManager.GetString("TradingAccounts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Trading Central.
        /// </summary>
        public static string TradingCentral {
            get {
                return ResourceManager.GetString("TradingCentral", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transactions.
        /// </summary>
        public static string Transactions {
            get {
                return ResourceManager.GetString("Transactions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Trigger side.
        /// </summary>
        public static string TriggerSide {
            get {
                return ResourceManager.GetString("TriggerSide", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to By pressing the Submit button you will send troubleshooting information to the support team..
        /// </summary>
        public static string Troubleshooting_ByPressingSubmitButtonYouWillSendTroubleshootingInformationToTheSupportTeam_ {
            get {
                return ResourceManager.GetString("Troubleshooting_ByPressingSubmitButtonYouWillSendTroubleshootingInformationToTheSupportTeam_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Submit.
        /// </summary>
        public static string Troubleshooting_Submit {
            get {
                return ResourceManager.GetString("Troubleshooting_Submit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Troubleshooting.
        /// </summary>
        public static string Troubleshooting_Title {
            get {
                return ResourceManager.GetString("Troubleshooting_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TSL.
        /// </summary>
        public static string TSL {
            get {
                return ResourceManager.GetString("TSL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tutorial.
        /// </summary>
        public static string Tutorial {
            get {
                return ResourceManager.GetString("Tutorial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} - {1}.
        /// </summary>
        public static string TwoStringsDividedByDash {
            get {
                return ResourceManager.GetString("TwoStringsDividedByDash", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Type.
        /// </summary>
        public static string Type {
            get {
                return ResourceManager.GetString("Type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to I am a US resident.
        /// </summary>
        public static string UsResidentConfirmation_IAmAUsResident {
            get {
                return ResourceManager.GetString("UsResidentConfirmation_IAmAUsResident", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to I am not a US resident.
        /// </summary>
        public static string UsResidentConfirmation_IAmNotAUsResident {
            get {
                return ResourceManager.GetString("UsResidentConfirmation_IAmNotAUsResident", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Value cannot be null or empty..
        /// </summary>
        public static string ValueCannotBeNullOrEmpty {
            get {
                return ResourceManager.GetString("ValueCannotBeNullOrEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to We apologize for the inconvenience. Please try again later. If the problem persists, please contact support..
        /// </summary>
        public static string WeApologizeForTheInconveniencePleaseTryAgainLaterIfTheProblemPersistsPleaseContactSupport {
            get {
                return ResourceManager.GetString("WeApologizeForTheInconveniencePleaseTryAgainLaterIfTheProblemPersistsPleaseContactSupport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Winning trades.
        /// </summary>
        public static string WinningTrades {
            get {
                return ResourceManager.GetString("WinningTrades", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Withdrawal.
        /// </summary>
        public static string WithdrawalAsNoun {
            get {
                return ResourceManager.GetString("WithdrawalAsNoun", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Yesterday at {0} ({1}).
        /// </summary>
        public static string YersterdayAt_0_1 {
            get {
                return ResourceManager.GetString("YersterdayAt_0_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Yes.
        /// </summary>
        public static string Yes {
            get {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Yes, cancel order.
        /// </summary>
        public static string YesCancelOrder {
            get {
                return ResourceManager.GetString("YesCancelOrder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You can share this link with your friends to invite them to the app..
        /// </summary>
        public static string YouCanShareThisLinkWithYourFriendsToInviteThemToTheApp {
            get {
                return ResourceManager.GetString("YouCanShareThisLinkWithYourFriendsToInviteThemToTheApp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You can&apos;t edit any notification settings for shared account..
        /// </summary>
        public static string YouCantEditAnyNotificationSettingsForSharedAccount {
            get {
                return ResourceManager.GetString("YouCantEditAnyNotificationSettingsForSharedAccount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You can&apos;t edit price alerts for shared account..
        /// </summary>
        public static string YouCantEditPriceAlertsForSharedAccount {
            get {
                return ResourceManager.GetString("YouCantEditPriceAlertsForSharedAccount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You can&apos;t set Equity Stop Loss if your equity is below {0}..
        /// </summary>
        public static string YouCantSetEquityStopLossIfYourEquityIsBelow_0_ {
            get {
                return ResourceManager.GetString("YouCantSetEquityStopLossIfYourEquityIsBelow_0_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You changed {0} strategy.
        /// </summary>
        public static string YouChanged_0_Strategy {
            get {
                return ResourceManager.GetString("YouChanged_0_Strategy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You created {0} strategy.
        /// </summary>
        public static string YouCreated_0_Strategy {
            get {
                return ResourceManager.GetString("YouCreated_0_Strategy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You deleted {0} strategy.
        /// </summary>
        public static string YouDeleted_0_Strategy {
            get {
                return ResourceManager.GetString("YouDeleted_0_Strategy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You have successfully closed your {0} position for {1} of {2} at VWAP {3}..
        /// </summary>
        public static string YouHaveSuccessfullyClosedYour_0_PositionFor_1_Of_2_AtVwap_3 {
            get {
                return ResourceManager.GetString("YouHaveSuccessfullyClosedYour_0_PositionFor_1_Of_2_AtVwap_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your {0} position for {1} of {2} has been closed by Smart Stop Out at VWAP {3}..
        /// </summary>
        public static string Your_0_PositionFor_1_Of_2_HasBeenClosedBySmartStopOutAtVwap_3 {
            get {
                return ResourceManager.GetString("Your_0_PositionFor_1_Of_2_HasBeenClosedBySmartStopOutAtVwap_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your {0} position for {1} of {2} was modified by Smart Stop Out..
        /// </summary>
        public static string Your_0_PositionFor_1_Of_2_WasModifiedBySmartStopOut {
            get {
                return ResourceManager.GetString("Your_0_PositionFor_1_Of_2_WasModifiedBySmartStopOut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You started {0} strategy.
        /// </summary>
        public static string YouStarted_0_Strategy {
            get {
                return ResourceManager.GetString("YouStarted_0_Strategy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You stopped {0} strategy.
        /// </summary>
        public static string YouStopped_0_Strategy {
            get {
                return ResourceManager.GetString("YouStopped_0_Strategy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The platform is undergoing scheduled maintenance. It will be available again in:.
        /// </summary>
        public static string MaintenanceModeMessage {
            get {
                return ResourceManager.GetString("MaintenanceModeMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This month.
        /// </summary>
        public static string ThisMonth {
            get {
                return ResourceManager.GetString("ThisMonth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Previous month.
        /// </summary>
        public static string PreviousMonth {
            get {
                return ResourceManager.GetString("PreviousMonth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All history.
        /// </summary>
        public static string AllHistory {
            get {
                return ResourceManager.GetString("AllHistory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The condition is already met.
        /// </summary>
        public static string PriceValidation_TheConditionIsAlreadyMet {
            get {
                return ResourceManager.GetString("PriceValidation_TheConditionIsAlreadyMet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Double tap mode: Trade quickly by double-tapping the chart to create a quick trade based on the tap location (above/below current price)..
        /// </summary>
        public static string QuickTradeSettings_DoubleTapModeDescription {
            get {
                return ResourceManager.GetString("QuickTradeSettings_DoubleTapModeDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to By enabling quick trade, you agree that your quick trade orders are sent without further confirmation to.
        /// </summary>
        public static string QuickTradeSettings_AgreementHeader {
            get {
                return ResourceManager.GetString("QuickTradeSettings_AgreementHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Due to mobile version performance limitations, you can only use up to {0} drawings per symbol. Please remove some drawings before adding new ones.
        /// </summary>
        public static string DrawingsLimit_YouCanOnlyUseUpTo__0__DrawingsPerSymbol {
            get {
                return ResourceManager.GetString("DrawingsLimit_YouCanOnlyUseUpTo__0__DrawingsPerSymbol", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The price alert could not be created. Please try again..
        /// </summary>
        public static string PriceAlertCouldNotBeCreated {
            get {
                return ResourceManager.GetString("PriceAlertCouldNotBeCreated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You cannot restart copying this strategy, because the collateral for copying paid strategies is over..
        /// </summary>
        public static string Copy_YouCannotRestartCopyingThisStrategyBecauseTheCollateralIsOver {
            get {
                return ResourceManager.GetString("Copy_YouCannotRestartCopyingThisStrategyBecauseTheCollateralIsOver", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your previous copy of this strategy is still stopping. Try again once it has stopped..
        /// </summary>
        public static string Copy_YourPreviousCopyOfThisStrategyIsStillStopping {
            get {
                return ResourceManager.GetString("Copy_YourPreviousCopyOfThisStrategyIsStillStopping", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Equity Stop Loss will be applied..
        /// </summary>
        public static string Copy_EquityStopLossWillBeApplied {
            get {
                return ResourceManager.GetString("Copy_EquityStopLossWillBeApplied", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Equity Stop Loss will be applied at the level of {0} {1}..
        /// </summary>
        public static string Copy_EquityStopLossWillBeAppliedAtTheLevelOf_0_1 {
            get {
                return ResourceManager.GetString("Copy_EquityStopLossWillBeAppliedAtTheLevelOf_0_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to When your equity falls to the Equity Stop Loss level, copying stops and all copied positions are closed. You can change the level after copying starts..
        /// </summary>
        public static string Copy_EquityStopLossTooltip {
            get {
                return ResourceManager.GetString("Copy_EquityStopLossTooltip", resourceCulture);
            }
        }
    }
}
