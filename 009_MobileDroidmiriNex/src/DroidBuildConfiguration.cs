/*
 * Supplies the fixed build settings for the Android app through one lazily created instance, with
 * nearly every setting implemented explicitly so it is reachable only through the configuration
 * interfaces. Most members return constants. The service addresses instead consult environment
 * variables on every read: a setting's own variable wins, then a path resolved against the host in
 * MOBILE_SERVER_PLIST_URL, then the built-in address. Nothing is cached, so changing those
 * variables at run time changes the next value read.
 */
using System;
using Core.BrokerConfiguration;
using Core.Tools.Application.Configuration;
using Mobile.Domain.Application;
using Mobile.Domain.Application.Configuration;
using AttributionSystem = Mobile.Domain.Application.Configuration.AttributionSystem;

namespace Mobile.Droid.miriNex;

public sealed class DroidBuildConfiguration : IDroidBuildConfiguration
{
    private static IDroidBuildConfiguration _instance;
    /// <summary>
    /// Created on first read and kept in the static field; later reads return that same object.
    /// </summary>
    public static IDroidBuildConfiguration Instance => _instance ?? ( _instance = new DroidBuildConfiguration() );
    bool IShowDevelopmentFeatures.ShowTestTools => false;
    bool IShowDevelopmentFeatures.ShowDevelopmentFeatures => false;
    string IBuildConfiguration.MarketUrl => "https://play.google.com/store/apps/details?id=com.cysarel.app";
    MarketUrlType IBuildConfiguration.MarketUrlType => MarketUrlType.Play;
    /// <summary>
    /// 443 is the standard TLS port, consistent with the TLS handshake that
    /// SslStreamAuthenticateTimeoutInSeconds bounds; both timeouts are whole seconds.
    /// </summary>
    int IBuildConfiguration.ServerWebSocketPort => 443;
    int IBuildConfiguration.SocketConnectTimeoutInSeconds => 10;
    int IBuildConfiguration.SslStreamAuthenticateTimeoutInSeconds => 10;
    string IBuildConfiguration.MaintenanceUrl => UrlSetting( "MOBILE_MAINTENANCE_URL", "/broker-maintenance.json" ) ?? "https://plist.platform.example/broker-maintenance.json";
    int? IBuildConfiguration.NewBpaProxyCount => null;
    /// <summary>
    /// Read directly rather than through UrlSetting, so a set value is used verbatim with no
    /// host-relative fallback; this same variable is the base that UrlSetting resolves the other
    /// addresses against.
    /// </summary>
    string IBuildConfiguration.ServerPlistUrl => Environment.GetEnvironmentVariable( "MOBILE_SERVER_PLIST_URL" ) ?? "https://splist.platform-cloud.example/cs/broker/plist";
    string IBuildConfiguration.CidPlistUrl => Environment.GetEnvironmentVariable( "MOBILE_CID_PLIST_URL" ) ?? "https://splist.platform-cloud.example/cid/broker/plist";
    /// <summary>
    /// Same address as ProxyListUrl in the precompiled broker configuration, and unlike the plist
    /// URLs above it cannot be changed through environment variables.
    /// </summary>
    string IBuildConfiguration.NewBpaProxyListUrl => "https://plist.platform-cloud.example/cs/broker/plist";
    string IBuildConfiguration.NewBpaConnectionsTestUrl => "";
    /// <summary>
    /// DisplayNameVersion and BuildVersion hold the same three-part string, and TwoComponentVersion
    /// keeps only its first two parts, so 5.4.160 gives 5.4.
    /// </summary>
    string IBuildConfiguration.DisplayNameVersion => "5.4.160";
    string IBuildConfiguration.TwoComponentVersion => "5.4";
    string IBuildConfiguration.BuildVersion => "5.4.160";
    string IBuildConfiguration.GitRevisionCommitHash => "4c04cc6a57a6e003d0cc7f2019fa56b6e1d4c559";
    string IBuildConfiguration.EmbeddedWebViewRevisionCommitHash => "54212bca62546099dbc630a3e35a9238b8e0b53b";
    bool IBuildConfiguration.IsLocalBuild => false;
    string IBuildConfiguration.ProductName => "CysaRel Markets cTrader";
    /// <summary>
    /// Equals the dictionary key and ImmutableSimplifiedName in
    /// DroidPrecompiledBrokerConfigurationSetProvider and the CustomLinkScheme value, so changing
    /// only one of them leaves the others out of step.
    /// </summary>
    string IBuildConfiguration.OriginalImmutableSimplifiedName => "cysarelmarkets";
    string IBuildConfiguration.OriginalBrokerName => "CysaRel Markets";
    bool IBuildConfiguration.IsElronexBroker => false;
    /// <summary>
    /// Has no setter or initializer, so it always returns null, in line with IsElronexBroker being
    /// false.
    /// </summary>
    Mobile.Domain.Application.Configuration.Elronex.IElronexBrokerInfo IBuildConfiguration.ElronexBrokerInfo { get; }
    string IBuildConfiguration.CTraderIdName => "cTrader ID";
    string IBuildConfiguration.MiriNexIdName => "miriNex ID";
    /// <summary>
    /// If MOBILE_OBDAVIA_URL is set, this and ObdaViaTroubleshootingUrl both return its value
    /// unchanged. Only the fallback to the proxy-list host gives them different paths,
    /// /obdavia/hello/ and /obdavia/troubleshooting/ under that host.
    /// </summary>
    string IBuildConfiguration.ObdaViaUrl => UrlSetting( "MOBILE_OBDAVIA_URL", "/obdavia/hello/" ) ?? "https://obdavia3.platform-net.example/hello/";
    string IBuildConfiguration.ObdaViaTroubleshootingUrl => UrlSetting( "MOBILE_OBDAVIA_URL", "/obdavia/troubleshooting/" ) ?? "https://obdavia3.platform-net.example/troubleshooting/";
    /// <summary>
    /// An address set in the variable, else the path on the host of the proxy list set in MOBILE_SERVER_PLIST_URL
    /// (the server stand-ins'), else null (the built-in address).
    /// </summary>
    private static string UrlSetting( string variable, string path ) => Environment.GetEnvironmentVariable( variable )
        ?? ( Environment.GetEnvironmentVariable( "MOBILE_SERVER_PLIST_URL" ) is { Length: > 0 } plist ? new Uri( new Uri( plist ), path ).AbsoluteUri : null );
    int IBuildConfiguration.MemoryLogMaxMessages => 10000;
    string IBuildConfiguration.SSOUrl => UrlSetting( "MOBILE_SSO_URL", "/" ) ?? "https://id-app.broker.example";
    int IBuildConfiguration.CIdWebSocketPort => 443;
    /// <summary>
    /// Builds a new PartnerInfo and two new RedirectDestination objects on every read instead of
    /// caching them.
    /// </summary>
    IPartnerInfo IBuildConfiguration.PartnerInfo => new PartnerInfo( "https://open.platform.example", new RedirectDestination( "cTrader Web", "https://web.broker.example" ), new RedirectDestination( "cTrader for Windows", "https://download.platform.example/platform-setup.exe" ) );
    string IBuildConfiguration.ApplicationId => "YOUR_APPLICATION_ID";
    string IBuildConfiguration.GATrackId => "YOUR_GA_TRACK_ID";
    string IBuildConfiguration.CTraderWebUrl => "https://web.broker.example";
    string IBuildConfiguration.DeeplinkHost => "web.broker.example";
    string IBuildConfiguration.CustomLinkScheme => "cysarelmarkets";
    bool IBuildConfiguration.IsAreaChartSelectedByDefault => false;
    bool IBuildConfiguration.ShowPromptReview => true;
    int IBuildConfiguration.PromptReviewProfit => 30;
    string IBuildConfiguration.BranchApiKey => "";
    bool IBuildConfiguration.IsApplicationVersionConsistencyCheckEnabled => true;
    bool IBuildConfiguration.AgreementNeedConfirm => true;
    bool IBuildConfiguration.MaintenanceModeEnabled => true;
    bool IBuildConfiguration.IsBbspEnabled => false;
    bool IBuildConfiguration.SendFacebookAnalytics => false;
    bool IBuildConfiguration.SendFirebaseAnalytics => false;
    bool IBuildConfiguration.SocialMediaIsDisplayed => false;
    /// <summary>
    /// This setting, MaxPositionsAndOrdersPerChart and AttributionSystem have no initializer, so
    /// they always return false, 0 and null respectively.
    /// </summary>
    bool IBuildConfiguration.IgnoreTradingAccountAccessRightsForSymbolStatus { get; }
    bool IBuildConfiguration.DisableSignOutButton => false;
    TimeSpan IDroidBuildConfiguration.DefaultKeepAlivePeriod => TimeSpan.FromSeconds( 15 );
    TimeSpan IDroidBuildConfiguration.BackgroundActivityTimeout => TimeSpan.FromSeconds( 60 );
    bool IDroidBuildConfiguration.IsSilentStartEnabled => false;
    int IBuildConfiguration.MaxPositionsAndOrdersPerChart { get; }
    bool IBuildConfiguration.IsGoogleAuthEnabled => true;
    bool IBuildConfiguration.IsFacebookAuthEnabled => false;
    AttributionSystem? IBuildConfiguration.AttributionSystem { get; }
    CrossBrokerType IBuildConfiguration.CrossBrokerType => CrossBrokerType.None;
    string IBuildConfiguration.BrokerSettingsUrl => UrlSetting( "MOBILE_BROKER_SETTINGS_URL", "/public_settings_mobile_broker.json" ) ?? "https://plist.platform.example/public_settings_mobile_broker.json";
    int IBuildConfiguration.BlotterItemsPerRequest => 5;
    int IBuildConfiguration.BlotterItemsLeftCountToLoadMore => 2;
    AccountCreationBrowserBehavior IBuildConfiguration.LiveAccountCreationBrowserBehavior => AccountCreationBrowserBehavior.SloveniaVersion;
    AccountCreationBrowserBehavior IBuildConfiguration.DemoAccountCreationBrowserBehavior => AccountCreationBrowserBehavior.SloveniaVersion;
    bool IBuildConfiguration.IsSharedAccessEnabled => true;
    bool IBuildConfiguration.IsSharedWithMeAccountsAreVisible => true;
    bool IBuildConfiguration.IsBrokerOAuthEnabled => false;
    bool IBuildConfiguration.IsPropTradingBroker => false;
    string IBuildConfiguration.OAuthSignInFinishUrlSubstring => "";
    string[] IBuildConfiguration.OAuthSignInInitialUrl => null;
    int IBuildConfiguration.BrokerOAuthTimeoutInSeconds => 60;
    bool IBuildConfiguration.IsAutomateEnabled => true;
    string IBuildConfiguration.AutomateBaseUrl => UrlSetting( "MOBILE_AUTOMATE_URL", "/web/algo-mobile/control-panel" ) ?? "https://web.broker.example/algo-mobile/control-panel";
    /// <summary>
    /// Repeats AutomateBaseUrl's resolution exactly and appends /search?title=Algo, so the two
    /// addresses stay on the same base only while both expressions are kept identical.
    /// </summary>
    string IBuildConfiguration.AutomateSearchUrl => ( UrlSetting( "MOBILE_AUTOMATE_URL", "/web/algo-mobile/control-panel" ) ?? "https://web.broker.example/algo-mobile/control-panel" ) + "/search?title=Algo";
    int IBuildConfiguration.InviteRequestsTimeout => 1;
    /// <summary>
    /// These three document links contain a {0} composite-format slot, so they are format patterns
    /// and become usable addresses only once {0} is filled.
    /// </summary>
    string IBuildConfiguration.EulaLink => "https://www.vendor.example/{0}/documents/eula?product=mobile";
    string IBuildConfiguration.TermsOfServiceLink => "https://www.vendor.example/{0}/documents/terms-of-service?product=mobile";
    string IBuildConfiguration.NewPrivacyPolicyLink => "https://www.vendor.example/{0}/documents/privacy-policy?product=mobile";
    string IBuildConfiguration.SentryUrl => "";
    bool IBuildConfiguration.IsCryptoInWatchlistDisabled => false;
    bool IBuildConfiguration.ChatEnabled => true;
    bool IBuildConfiguration.ShowLeverageRequest => false;
    bool IBuildConfiguration.IsAmplitudeAnalyticsEnabled => false;
    string IBuildConfiguration.AmplitudeApiKey => "";
    bool IBuildConfiguration.IsContactDeveloperFeatureEnabled => true;
    bool IBuildConfiguration.IsChartWorkspacesEnabled => false;
    bool IDroidBuildConfiguration.ShowPrivacyPolicyOnStartScreens => true;
    int IBuildConfiguration.PasswordChars => 7;
    bool IBuildConfiguration.IsSecurePasswordRequired => true;
    bool IBuildConfiguration.IsInAppEmailDisplayingEnabled => true;
    bool IBuildConfiguration.ShowPPEulaTermsOnStartScreens => false;
    bool IBuildConfiguration.IsBrokerSelectionEnabled => false;
    string IBuildConfiguration.WebViewPluginStoreUrl => UrlSetting( "MOBILE_PLUGIN_STORE_URL", "/web/web-plugins" ) ?? "https://mobile-store.platform.example/web-plugins";
    /// <summary>
    /// Unlike the other UrlSetting users, its fallback is an empty string, so with no variables set
    /// this address is empty rather than null.
    /// </summary>
    string IBuildConfiguration.WebViewPluginReportSendUrl => UrlSetting( "MOBILE_PLUGIN_REPORT_URL", "/" ) ?? "";
    bool IBuildConfiguration.ShowWebviewPlugins => true;
}
