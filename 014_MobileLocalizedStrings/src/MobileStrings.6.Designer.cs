namespace Mobile.LocalizedStrings {
    public partial class MobileStrings {

        public static string AccountTypeFree {
            get {
                return ResourceManager.GetString("AccountTypeFree", resourceCulture);
            }
        }
        
        public static string WhatsNew_5_3_SetPriceAlertsInstantlyTitle {
            get {
                return ResourceManager.GetString("WhatsNew_5_3_SetPriceAlertsInstantlyTitle", resourceCulture);
            }
        }
        
        public static string WhatsNew_5_3_SetPriceAlertsInstantlyText {
            get {
                return ResourceManager.GetString("WhatsNew_5_3_SetPriceAlertsInstantlyText", resourceCulture);
            }
        }
        
        public static string WhatsNew_5_3_ColourChartsAsYouLikeTitle {
            get {
                return ResourceManager.GetString("WhatsNew_5_3_ColourChartsAsYouLikeTitle", resourceCulture);
            }
        }
        
        public static string WhatsNew_5_3_ColourChartsAsYouLikeText {
            get {
                return ResourceManager.GetString("WhatsNew_5_3_ColourChartsAsYouLikeText", resourceCulture);
            }
        }
        
        public static string WhatsNew_5_3_BenefitFromImprovedPerformanceTitle {
            get {
                return ResourceManager.GetString("WhatsNew_5_3_BenefitFromImprovedPerformanceTitle", resourceCulture);
            }
        }
        
        public static string WhatsNew_5_3_BenefitFromImprovedPerformanceText {
            get {
                return ResourceManager.GetString("WhatsNew_5_3_BenefitFromImprovedPerformanceText", resourceCulture);
            }
        }

        public static string IAgreeToTeldaliosLegalDocuments_0_1_2_CheckboxText {
            get {
                return ResourceManager.GetString("IAgreeToTeldaliosLegalDocuments_0_1_2_CheckboxText", resourceCulture);
            }
        }
        
        public static string EndUserLicenceAgreementShortAsPartOfIAgreeToTeldaliosLegalDocuments {
            get {
                return ResourceManager.GetString("EndUserLicenceAgreementShortAsPartOfIAgreeToTeldaliosLegalDocuments", resourceCulture);
            }
        }
        
        public static string PrivacyPolicyAsPartOfIAgreeToTeldaliosLegalDocuments {
            get {
                return ResourceManager.GetString("PrivacyPolicyAsPartOfIAgreeToTeldaliosLegalDocuments", resourceCulture);
            }
        }
        
        public static string TermsOfServiceAsPartOfIAgreeToTeldaliosLegalDocuments {
            get {
                return ResourceManager.GetString("TermsOfServiceAsPartOfIAgreeToTeldaliosLegalDocuments", resourceCulture);
            }
        }
        
        public static string EndUserLicenceAgreementShort {
            get {
                return ResourceManager.GetString("EndUserLicenceAgreementShort", resourceCulture);
            }
        }
        
        public static string TermsOfService {
            get {
                return ResourceManager.GetString("TermsOfService", resourceCulture);
            }
        }
        
        public static string ReportContentToModerators {
            get {
                return ResourceManager.GetString("ReportContentToModerators", resourceCulture);
            }
        }
        
        public static string ReportPluginSelectReason {
            get {
                return ResourceManager.GetString("ReportPluginSelectReason", resourceCulture);
            }
        }
        
        public static string ReportPluginDoNotLikeIt {
            get {
                return ResourceManager.GetString("ReportPluginDoNotLikeIt", resourceCulture);
            }
        }
        
        public static string ReportPluginBullyingOrUnwantedContent {
            get {
                return ResourceManager.GetString("ReportPluginBullyingOrUnwantedContent", resourceCulture);
            }
        }
        
        public static string ReportPluginSuicideOrSelfInjury {
            get {
                return ResourceManager.GetString("ReportPluginSuicideOrSelfInjury", resourceCulture);
            }
        }
        
        public static string ReportPluginViolenceHateOrExploitation {
            get {
                return ResourceManager.GetString("ReportPluginViolenceHateOrExploitation", resourceCulture);
            }
        }
        
        public static string ReportPluginSellingOrPromotingRestrictedItems {
            get {
                return ResourceManager.GetString("ReportPluginSellingOrPromotingRestrictedItems", resourceCulture);
            }
        }
        
        public static string ReportPluginNudityOrSexualContent {
            get {
                return ResourceManager.GetString("ReportPluginNudityOrSexualContent", resourceCulture);
            }
        }
        
        public static string ReportPluginScamFraudOrSpam {
            get {
                return ResourceManager.GetString("ReportPluginScamFraudOrSpam", resourceCulture);
            }
        }
        
        public static string ReportPluginFalseInformation {
            get {
                return ResourceManager.GetString("ReportPluginFalseInformation", resourceCulture);
            }
        }
        
        public static string ReportPluginOtherUnlawfulContent {
            get {
                return ResourceManager.GetString("ReportPluginOtherUnlawfulContent", resourceCulture);
            }
        }
        
        public static string ReportPluginReportSent {
            get {
                return ResourceManager.GetString("ReportPluginReportSent", resourceCulture);
            }
        }

        public static string _1DayIn15MinutePeriodsToastShort {
            get {
                return ResourceManager.GetString("_1DayIn15MinutePeriodsToastShort", resourceCulture);
            }
        }
        
        public static string _5DaysIn2HourPeriodsToastShort {
            get {
                return ResourceManager.GetString("_5DaysIn2HourPeriodsToastShort", resourceCulture);
            }
        }
        
        public static string _1MonthIn6HourPeriodsToastShort {
            get {
                return ResourceManager.GetString("_1MonthIn6HourPeriodsToastShort", resourceCulture);
            }
        }
        
        public static string _3MonthsIn1DayPeriodsToastShort {
            get {
                return ResourceManager.GetString("_3MonthsIn1DayPeriodsToastShort", resourceCulture);
            }
        }
        
        public static string _6MonthsIn2DayPeriodsToastShort {
            get {
                return ResourceManager.GetString("_6MonthsIn2DayPeriodsToastShort", resourceCulture);
            }
        }
        
        public static string _1YearIn1WeekPeriodsToastShort {
            get {
                return ResourceManager.GetString("_1YearIn1WeekPeriodsToastShort", resourceCulture);
            }
        }
        
        public static string _5YearsIn1MonthPeriodsToastShort {
            get {
                return ResourceManager.GetString("_5YearsIn1MonthPeriodsToastShort", resourceCulture);
            }
        }
        
        public static string Reorder {
            get {
                return ResourceManager.GetString("Reorder", resourceCulture);
            }
        }
        
        public static string TradeTabs {
            get {
                return ResourceManager.GetString("TradeTabs", resourceCulture);
            }
        }
        
        public static string Placement {
            get {
                return ResourceManager.GetString("Placement", resourceCulture);
            }
        }
        
        public static string PluginPlacementEmbedInSymbolOverview {
            get {
                return ResourceManager.GetString("PluginPlacementEmbedInSymbolOverview", resourceCulture);
            }
        }
        
        public static string DeveloperColon {
            get {
                return ResourceManager.GetString("DeveloperColon", resourceCulture);
            }
        }
        
        public static string ManagePluginsMenu {
            get {
                return ResourceManager.GetString("ManagePluginsMenu", resourceCulture);
            }
        }
        
        public static string ManagePlugins {
            get {
                return ResourceManager.GetString("ManagePlugins", resourceCulture);
            }
        }
        
        public static string ReorderPlugins {
            get {
                return ResourceManager.GetString("ReorderPlugins", resourceCulture);
            }
        }
        
        public static string ChangeYourTimeZoneTo_0 {
            get {
                return ResourceManager.GetString("ChangeYourTimeZoneTo_0", resourceCulture);
            }
        }
        
        public static string AppWillDisplayTimeBasedOnThisTimeZoneCurrentColon_0 {
            get {
                return ResourceManager.GetString("AppWillDisplayTimeBasedOnThisTimeZoneCurrentColon_0", resourceCulture);
            }
        }
        
        public static string DontAskAgainButton {
            get {
                return ResourceManager.GetString("DontAskAgainButton", resourceCulture);
            }
        }
        
        public static string NoPluginsYet {
            get {
                return ResourceManager.GetString("NoPluginsYet", resourceCulture);
            }
        }
        
        public static string EnhanceMobileWithWebViewPlugins {
            get {
                return ResourceManager.GetString("EnhanceMobileWithWebViewPlugins", resourceCulture);
            }
        }
        
        public static string DeletePluginTitle {
            get {
                return ResourceManager.GetString("DeletePluginTitle", resourceCulture);
            }
        }
        
        public static string DeletePluginText {
            get {
                return ResourceManager.GetString("DeletePluginText", resourceCulture);
            }
        }
        
        public static string WhatsNew_5_4_WebViewPluginsTitle {
            get {
                return ResourceManager.GetString("WhatsNew_5_4_WebViewPluginsTitle", resourceCulture);
            }
        }
        
        public static string WhatsNew_5_4_WebViewPluginsText {
            get {
                return ResourceManager.GetString("WhatsNew_5_4_WebViewPluginsText", resourceCulture);
            }
        }
        
        public static string WhatsNew_5_4_WebViewPluginsStoreLink {
            get {
                return ResourceManager.GetString("WhatsNew_5_4_WebViewPluginsStoreLink", resourceCulture);
            }
        }
        
        public static string WhatsNew_5_4_ChartUpdatesTitle {
            get {
                return ResourceManager.GetString("WhatsNew_5_4_ChartUpdatesTitle", resourceCulture);
            }
        }
        
        public static string WhatsNew_5_4_DateRangeTitle {
            get {
                return ResourceManager.GetString("WhatsNew_5_4_DateRangeTitle", resourceCulture);
            }
        }
        
        public static string WhatsNew_5_4_DateRangeText {
            get {
                return ResourceManager.GetString("WhatsNew_5_4_DateRangeText", resourceCulture);
            }
        }
        
        public static string WhatsNew_5_4_GoToTitle {
            get {
                return ResourceManager.GetString("WhatsNew_5_4_GoToTitle", resourceCulture);
            }
        }
        
        public static string WhatsNew_5_4_GoToText {
            get {
                return ResourceManager.GetString("WhatsNew_5_4_GoToText", resourceCulture);
            }
        }
        
        public static string WhatsNew_5_4_ColourThemesTitle {
            get {
                return ResourceManager.GetString("WhatsNew_5_4_ColourThemesTitle", resourceCulture);
            }
        }
        
        public static string WhatsNew_5_4_ColourThemesText {
            get {
                return ResourceManager.GetString("WhatsNew_5_4_ColourThemesText", resourceCulture);
            }
        }
        
        public static string WhatsNew_5_4_NewTimeAxisTitle {
            get {
                return ResourceManager.GetString("WhatsNew_5_4_NewTimeAxisTitle", resourceCulture);
            }
        }
        
        public static string WhatsNew_5_4_NewTimeAxisText {
            get {
                return ResourceManager.GetString("WhatsNew_5_4_NewTimeAxisText", resourceCulture);
            }
        }
        
        public static string WhatsNew_5_4_NewChartSettingsTitle {
            get {
                return ResourceManager.GetString("WhatsNew_5_4_NewChartSettingsTitle", resourceCulture);
            }
        }
        
        public static string WhatsNew_5_4_NewChartSettingsText {
            get {
                return ResourceManager.GetString("WhatsNew_5_4_NewChartSettingsText", resourceCulture);
            }
        }
        
        public static string WhatsNew_5_4_TimeZoneTitle {
            get {
                return ResourceManager.GetString("WhatsNew_5_4_TimeZoneTitle", resourceCulture);
            }
        }
        
        public static string WhatsNew_5_4_TimeZoneText {
            get {
                return ResourceManager.GetString("WhatsNew_5_4_TimeZoneText", resourceCulture);
            }
        }
        
        public static string NoInternetConnectionCheckNetworkSettings {
            get {
                return ResourceManager.GetString("NoInternetConnectionCheckNetworkSettings", resourceCulture);
            }
        }
        
        public static string Refresh {
            get {
                return ResourceManager.GetString("Refresh", resourceCulture);
            }
        }
        
        public static string WebViewPlugin {
            get {
                return ResourceManager.GetString("WebViewPlugin", resourceCulture);
            }
        }
        
        public static string GoToDate {
            get {
                return ResourceManager.GetString("GoToDate", resourceCulture);
            }
        }
        
        public static string _1MinutePeriod {
            get {
                return ResourceManager.GetString("_1MinutePeriod", resourceCulture);
            }
        }
        
        public static string _2MinutePeriod {
            get {
                return ResourceManager.GetString("_2MinutePeriod", resourceCulture);
            }
        }
        
        public static string _3MinutePeriod {
            get {
                return ResourceManager.GetString("_3MinutePeriod", resourceCulture);
            }
        }
        
        public static string _4MinutePeriod {
            get {
                return ResourceManager.GetString("_4MinutePeriod", resourceCulture);
            }
        }
        
        public static string _5MinutePeriod {
            get {
                return ResourceManager.GetString("_5MinutePeriod", resourceCulture);
            }
        }
        
        public static string _6MinutePeriod {
            get {
                return ResourceManager.GetString("_6MinutePeriod", resourceCulture);
            }
        }
        
        public static string _7MinutePeriod {
            get {
                return ResourceManager.GetString("_7MinutePeriod", resourceCulture);
            }
        }
        
        public static string _8MinutePeriod {
            get {
                return ResourceManager.GetString("_8MinutePeriod", resourceCulture);
            }
        }
        
        public static string _9MinutePeriod {
            get {
                return ResourceManager.GetString("_9MinutePeriod", resourceCulture);
            }
        }
        
        public static string _10MinutePeriod {
            get {
                return ResourceManager.GetString("_10MinutePeriod", resourceCulture);
            }
        }
        
        public static string _15MinutePeriod {
            get {
                return ResourceManager.GetString("_15MinutePeriod", resourceCulture);
            }
        }
        
        public static string _20MinutePeriod {
            get {
                return ResourceManager.GetString("_20MinutePeriod", resourceCulture);
            }
        }
        
        public static string _30MinutePeriod {
            get {
                return ResourceManager.GetString("_30MinutePeriod", resourceCulture);
            }
        }
        
        public static string _45MinutePeriod {
            get {
                return ResourceManager.GetString("_45MinutePeriod", resourceCulture);
            }
        }
        
        public static string _1HourPeriod {
            get {
                return ResourceManager.GetString("_1HourPeriod", resourceCulture);
            }
        }
        
        public static string _2HourPeriod {
            get {
                return ResourceManager.GetString("_2HourPeriod", resourceCulture);
            }
        }
        
        public static string _3HourPeriod {
            get {
                return ResourceManager.GetString("_3HourPeriod", resourceCulture);
            }
        }
        
        public static string _4HourPeriod {
            get {
                return ResourceManager.GetString("_4HourPeriod", resourceCulture);
            }
        }
        
        public static string _6HourPeriod {
            get {
                return ResourceManager.GetString("_6HourPeriod", resourceCulture);
            }
        }
        
        public static string _8HourPeriod {
            get {
                return ResourceManager.GetString("_8HourPeriod", resourceCulture);
            }
        }
        
        public static string _12HourPeriod {
            get {
                return ResourceManager.GetString("_12HourPeriod", resourceCulture);
            }
        }
        
        public static string _1DayPeriod {
            get {
                return ResourceManager.GetString("_1DayPeriod", resourceCulture);
            }
        }
        
        public static string _2DayPeriod {
            get {
                return ResourceManager.GetString("_2DayPeriod", resourceCulture);
            }
        }
        
        public static string _3DayPeriod {
            get {
                return ResourceManager.GetString("_3DayPeriod", resourceCulture);
            }
        }
        
        public static string _1WeekPeriod {
            get {
                return ResourceManager.GetString("_1WeekPeriod", resourceCulture);
            }
        }
        
        public static string _1MonthPeriod {
            get {
                return ResourceManager.GetString("_1MonthPeriod", resourceCulture);
            }
        }
        
        public static string AccessFromUSConfirmIfYouAreUSResident {
            get {
                return ResourceManager.GetString("AccessFromUSConfirmIfYouAreUSResident", resourceCulture);
            }
        }
        
        public static string YouHaveNoAccountsAvailableInUS {
            get {
                return ResourceManager.GetString("YouHaveNoAccountsAvailableInUS", resourceCulture);
            }
        }
        
        public static string AccountNotAvailableInUSSelectAnotherOrUseCurrent {
            get {
                return ResourceManager.GetString("AccountNotAvailableInUSSelectAnotherOrUseCurrent", resourceCulture);
            }
        }

        public static string PermissionRequestTitle {
            get {
                return ResourceManager.GetString("PermissionRequestTitle", resourceCulture);
            }
        }
        
        public static string PluginRequiresPermissionForTradingText {
            get {
                return ResourceManager.GetString("PluginRequiresPermissionForTradingText", resourceCulture);
            }
        }
        
        public static string SpecificAccessRightsWindow_Allow {
            get {
                return ResourceManager.GetString("SpecificAccessRightsWindow_Allow", resourceCulture);
            }
        }
        
        public static string SpecificAccessRightsWindow_Deny {
            get {
                return ResourceManager.GetString("SpecificAccessRightsWindow_Deny", resourceCulture);
            }
        }
    }

    public class UniversalStrings
    {
        public static string DID0 = "DID{0}";
        public static string OID0 = "OID{0}";
        public static string PID0 = "PID{0}";
    }
}
