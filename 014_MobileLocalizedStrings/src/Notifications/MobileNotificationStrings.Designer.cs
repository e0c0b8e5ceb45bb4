namespace Mobile.LocalizedStrings.Notifications {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class MobileNotificationStrings {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal MobileNotificationStrings() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Mobile.LocalizedStrings.Notifications.MobileNotificationStrings", typeof(MobileNotificationStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Access rejected.
        /// </summary>
        public static string AccessRejected {
            get {
                return ResourceManager.GetString("AccessRejected", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Access revoked.
        /// </summary>
        public static string AccessRevoked {
            get {
                return ResourceManager.GetString("AccessRevoked", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Your new Demo {0} account {1} is ready..
        /// </summary>
        public static string AccountOpenedTextDemoCurrencyNumber {
            get {
                return ResourceManager.GetString("AccountOpenedTextDemoCurrencyNumber", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Your new Live {0} account {1} is ready..
        /// </summary>
        public static string AccountOpenedTextLiveCurrencyNumber {
            get {
                return ResourceManager.GetString("AccountOpenedTextLiveCurrencyNumber", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Account opened.
        /// </summary>
        public static string AccountOpenedTitle {
            get {
                return ResourceManager.GetString("AccountOpenedTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Add funds.
        /// </summary>
        public static string AddFunds {
            get {
                return ResourceManager.GetString("AddFunds", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0} extended you a credit of {1} {2}..
        /// </summary>
        public static string BrokerExtendedYouACreditNotificationBody {
            get {
                return ResourceManager.GetString("BrokerExtendedYouACreditNotificationBody", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0} reduced your credit by {1} {2}..
        /// </summary>
        public static string BrokerReducedYourCreditNotificationBody {
            get {
                return ResourceManager.GetString("BrokerReducedYourCreditNotificationBody", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Credit extended.
        /// </summary>
        public static string CreditExtendedNotificationTitle {
            get {
                return ResourceManager.GetString("CreditExtendedNotificationTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Credit reduced.
        /// </summary>
        public static string CreditReducedNotificationTitle {
            get {
                return ResourceManager.GetString("CreditReducedNotificationTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Deposit.
        /// </summary>
        public static string DepositAsVerb {
            get {
                return ResourceManager.GetString("DepositAsVerb", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0} {1} has been deposited to your account..
        /// </summary>
        public static string DepositWithdrawalCloudNotification_DepositBody {
            get {
                return ResourceManager.GetString("DepositWithdrawalCloudNotification_DepositBody", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0}: {1} {2}.
        /// </summary>
        public static string DepositWithdrawalCloudNotification_Title {
            get {
                return ResourceManager.GetString("DepositWithdrawalCloudNotification_Title", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0} {1} has been withdrawn from your account..
        /// </summary>
        public static string DepositWithdrawalCloudNotification_WithdrawalBody {
            get {
                return ResourceManager.GetString("DepositWithdrawalCloudNotification_WithdrawalBody", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Equity: {0} {1}, Free margin: {0} {2}, Margin level: {3}%.
        /// </summary>
        public static string Equity_0_1_FreeMargin_0_2_MarginLevel_3_Percent_Push {
            get {
                return ResourceManager.GetString("Equity_0_1_FreeMargin_0_2_MarginLevel_3_Percent_Push", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Equity: {0} {1}.
        /// </summary>
        public static string Equity_0_1_Push {
            get {
                return ResourceManager.GetString("Equity_0_1_Push", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Take Profit.
        /// </summary>
        public static string LanmeTor {
            get {
                return ResourceManager.GetString("LanmeTor", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Launch application.
        /// </summary>
        public static string LaunchApplication {
            get {
                return ResourceManager.GetString("LaunchApplication", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Your Live account {0} is almost ready. Add funds to start trading..
        /// </summary>
        public static string LiveAccountAlmostReadyAddFunds {
            get {
                return ResourceManager.GetString("LiveAccountAlmostReadyAddFunds", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Manage positions.
        /// </summary>
        public static string ManagePositions {
            get {
                return ResourceManager.GetString("ManagePositions", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0}: your margin level has fallen below {1}% at {2}..
        /// </summary>
        public static string MarginCallCloudNotification_Body {
            get {
                return ResourceManager.GetString("MarginCallCloudNotification_Body", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Margin call: {0} {1}.
        /// </summary>
        public static string MarginCallCloudNotification_Title {
            get {
                return ResourceManager.GetString("MarginCallCloudNotification_Title", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Modify position.
        /// </summary>
        public static string ModifyPosition {
            get {
                return ResourceManager.GetString("ModifyPosition", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0} has joined using your invite link..
        /// </summary>
        public static string NewInvitedTraderPushBody {
            get {
                return ResourceManager.GetString("NewInvitedTraderPushBody", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to New invited trader.
        /// </summary>
        public static string NewInvitedTraderPushTitle {
            get {
                return ResourceManager.GetString("NewInvitedTraderPushTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Open account.
        /// </summary>
        public static string OpenAccountButton {
            get {
                return ResourceManager.GetString("OpenAccountButton", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Open deal info.
        /// </summary>
        public static string OpenDealInfo {
            get {
                return ResourceManager.GetString("OpenDealInfo", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Open.
        /// </summary>
        public static string OpenUrl {
            get {
                return ResourceManager.GetString("OpenUrl", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Your order to {0} {2} of {1} was filled at {3}..
        /// </summary>
        public static string PendingOrderFilledCloudNotification_Body {
            get {
                return ResourceManager.GetString("PendingOrderFilledCloudNotification_Body", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Pending order filled: {0} {1}.
        /// </summary>
        public static string PendingOrderFilledCloudNotification_Title {
            get {
                return ResourceManager.GetString("PendingOrderFilledCloudNotification_Title", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Place new order.
        /// </summary>
        public static string PlaceNewOrder {
            get {
                return ResourceManager.GetString("PlaceNewOrder", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0}: {1} {2} price reached {3} at {4}..
        /// </summary>
        public static string PriceAlertCloudNotification_Body {
            get {
                return ResourceManager.GetString("PriceAlertCloudNotification_Body", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0} {1} price reached {2} at {3}..
        /// </summary>
        public static string PriceAlertCloudNotification_NoAlertMessageBody {
            get {
                return ResourceManager.GetString("PriceAlertCloudNotification_NoAlertMessageBody", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Price alert: {0} {1}.
        /// </summary>
        public static string PriceAlertCloudNotification_Title {
            get {
                return ResourceManager.GetString("PriceAlertCloudNotification_Title", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Your {0} position on {1} for {2} was closed at {3}..
        /// </summary>
        public static string ProtectionCloudNotification_Body {
            get {
                return ResourceManager.GetString("ProtectionCloudNotification_Body", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0} triggered: {1} {2}.
        /// </summary>
        public static string ProtectionCloudNotification_Title {
            get {
                return ResourceManager.GetString("ProtectionCloudNotification_Title", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Log in to {0} to start trading..
        /// </summary>
        public static string RegisterInAppText {
            get {
                return ResourceManager.GetString("RegisterInAppText", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Complete your registration.
        /// </summary>
        public static string RegisterInAppTitle {
            get {
                return ResourceManager.GetString("RegisterInAppTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to See transactions.
        /// </summary>
        public static string SeeTransactions {
            get {
                return ResourceManager.GetString("SeeTransactions", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Set alerts.
        /// </summary>
        public static string SetAlertsButton {
            get {
                return ResourceManager.GetString("SetAlertsButton", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Set new price alert.
        /// </summary>
        public static string SetNewPriceAlert {
            get {
                return ResourceManager.GetString("SetNewPriceAlert", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Access shared.
        /// </summary>
        public static string SharedAccess_AccessShared {
            get {
                return ResourceManager.GetString("SharedAccess_AccessShared", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The broker revoked your access to account {0}..
        /// </summary>
        public static string SharedAccess_Broker_RevokedYourAccessToAccount_0 {
            get {
                return ResourceManager.GetString("SharedAccess_Broker_RevokedYourAccessToAccount_0", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0} revoked your access to account {1}..
        /// </summary>
        public static string SharedAccess_Owner_0_RevokedYourAccessToAccount_1 {
            get {
                return ResourceManager.GetString("SharedAccess_Owner_0_RevokedYourAccessToAccount_1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0} shared access to account {1} with you..
        /// </summary>
        public static string SharedAccess_Owner_0_SharedAccessToAccount_1_WithYou {
            get {
                return ResourceManager.GetString("SharedAccess_Owner_0_SharedAccessToAccount_1_WithYou", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0} rejected access to your account {1}..
        /// </summary>
        public static string SharedAccess_User_0_RejectedAccessToYourAccount_1 {
            get {
                return ResourceManager.GetString("SharedAccess_User_0_RejectedAccessToYourAccount_1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Open a trading account and start trading today..
        /// </summary>
        public static string StartTradingTodayPushText {
            get {
                return ResourceManager.GetString("StartTradingTodayPushText", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Start trading today.
        /// </summary>
        public static string StartTradingTodayPushTitle {
            get {
                return ResourceManager.GetString("StartTradingTodayPushTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Stop Loss.
        /// </summary>
        public static string StopLoss {
            get {
                return ResourceManager.GetString("StopLoss", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Your {0} position on {1} was closed by stop out..
        /// </summary>
        public static string StopOutCloudNotification_Body {
            get {
                return ResourceManager.GetString("StopOutCloudNotification_Body", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Stop out: {0} {1}.
        /// </summary>
        public static string StopOutCloudNotification_Title {
            get {
                return ResourceManager.GetString("StopOutCloudNotification_Title", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Top up your account.
        /// </summary>
        public static string TopUpYourAccount {
            get {
                return ResourceManager.GetString("TopUpYourAccount", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Trade now!.
        /// </summary>
        public static string TradeNowPush {
            get {
                return ResourceManager.GetString("TradeNowPush", resourceCulture);
            }
        }
    }
}
