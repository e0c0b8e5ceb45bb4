using Core.BrokerConfiguration;
using Core.Tools.Application.Configuration;

namespace Mobile.Domain.Application.Configuration;

/// <summary>
/// Build-time settings. IShowDevelopmentFeatures is inherited through this interface, so every
/// derived build configuration has it.
/// </summary>
public interface IBuildConfiguration : IShowDevelopmentFeatures
{
  string DisplayNameVersion { get; }

  string BuildVersion { get; }

  string GitRevisionCommitHash { get; }
  string EmbeddedWebViewRevisionCommitHash { get; }

  string ProductName { get; }

  string OriginalImmutableSimplifiedName { get; }

  string OriginalBrokerName { get; }

  bool IsLocalBuild { get; }

  string ObdaViaUrl { get; }

  string ObdaViaTroubleshootingUrl { get; }

  /// <summary>
  /// IInstrumentationConfigurationService also declares this member; implementing one does not
  /// implement the other.
  /// </summary>
  int MemoryLogMaxMessages { get; }

  int ServerWebSocketPort { get; }
  /// <summary>
  /// The *InSeconds timeouts are whole seconds held as int, so a value of 30 means 30 s, not 30 ms.
  /// </summary>
  int SocketConnectTimeoutInSeconds { get; }

  int SslStreamAuthenticateTimeoutInSeconds { get; }

  string CTraderIdName { get; }

  /// <summary>
  /// The product's name for the sign-in ID, as the login screen writes it ("Create a {0}").
  /// </summary>
  string MiriNexIdName { get; }

  IPartnerInfo PartnerInfo { get; }

  bool IgnoreTradingAccountAccessRightsForSymbolStatus { get; }

  string TwoComponentVersion { get; }

  bool IsGoogleAuthEnabled { get; }

  bool IsFacebookAuthEnabled { get; }

  string GATrackId { get; }

  string DeeplinkHost { get; }

  string ApplicationId { get; }

  string MarketUrl { get; }

  MarketUrlType MarketUrlType { get; }

  string CTraderWebUrl { get; }

  bool IsApplicationVersionConsistencyCheckEnabled { get; }

  bool IsAreaChartSelectedByDefault { get; }

  /// <summary>
  /// This is nullable because Branch is the enum's only member and has the value 0, so null is the
  /// only way to express "none".
  /// </summary>
  AttributionSystem? AttributionSystem { get; }

  bool AgreementNeedConfirm { get; }

  bool MaintenanceModeEnabled { get; }

  bool IsBbspEnabled { get; }

  bool SendFacebookAnalytics { get; }
  bool SendFirebaseAnalytics { get; }
  bool DisableSignOutButton { get; }

  int MaxPositionsAndOrdersPerChart { get; }

  bool ShowPromptReview { get; }

  int PromptReviewProfit { get; }

  string MaintenanceUrl { get; }

  /// <summary>
  /// The Branch API key used for tracking and analytics. Can be <c>null</c> if the app is run without Branch tracking.
  /// </summary>
  string? BranchApiKey { get; }

  /// <summary>
  /// Custom link scheme to use over just the host.
  /// </summary>
  string CustomLinkScheme { get; }

  bool IsElronexBroker { get; }

  Configuration.Elronex.IElronexBrokerInfo ElronexBrokerInfo { get; }
  string SSOUrl { get; }

  int CIdWebSocketPort { get; }

  CrossBrokerType CrossBrokerType { get; }

  string BrokerSettingsUrl { get; }

  int BlotterItemsPerRequest { get; }

  int BlotterItemsLeftCountToLoadMore { get; }

  /// <summary>
  /// This is nullable, and null is distinct from 0.
  /// </summary>
  int? NewBpaProxyCount { get; }

  /// <summary>
  /// The URLs in this block may be null and must be checked before use.
  /// </summary>
  string? NewBpaProxyListUrl { get; }

  string? NewBpaConnectionsTestUrl { get; }

  string? CidPlistUrl { get; }

  string? ServerPlistUrl { get; }

  bool IsSharedAccessEnabled { get; }

  bool IsSharedWithMeAccountsAreVisible { get; }

  bool IsBrokerOAuthEnabled { get; }

  bool IsPropTradingBroker { get; }

  string OAuthSignInFinishUrlSubstring { get; }

  /// <summary>
  /// This is an array, so it can hold several initial URLs.
  /// </summary>
  string[] OAuthSignInInitialUrl { get; }

  int BrokerOAuthTimeoutInSeconds { get; }

  /// <summary>
  /// Specifies how the app - web page - opens for the 'create live account' action
  /// </summary>
  AccountCreationBrowserBehavior LiveAccountCreationBrowserBehavior { get; }

  /// <summary>
  /// Specifies how the app - web page - opens for the 'create demo account' action
  /// </summary>
  AccountCreationBrowserBehavior DemoAccountCreationBrowserBehavior { get; }

  bool IsAutomateEnabled { get; }

  string AutomateBaseUrl { get; }

  string AutomateSearchUrl { get; }

  /// <summary>
  /// The unit is not part of this name, unlike the *InSeconds timeouts.
  /// </summary>
  int InviteRequestsTimeout { get; }

  bool IsCryptoInWatchlistDisabled { get; }

  bool ChatEnabled { get; }

  bool ShowLeverageRequest { get; }

  bool SocialMediaIsDisplayed { get; }

  bool IsAmplitudeAnalyticsEnabled { get; }

  string AmplitudeApiKey { get; }

  bool IsContactDeveloperFeatureEnabled { get; }

  bool IsChartWorkspacesEnabled { get; }

  int PasswordChars { get; }

  bool IsSecurePasswordRequired { get; }

  bool IsInAppEmailDisplayingEnabled { get; }

  string EulaLink { get; }

  string TermsOfServiceLink { get; }

  string NewPrivacyPolicyLink { get; }

  bool ShowPPEulaTermsOnStartScreens { get; }

  string SentryUrl { get; }

  bool IsBrokerSelectionEnabled { get; }

  string WebViewPluginStoreUrl { get; }

  string WebViewPluginReportSendUrl { get; }

  bool ShowWebviewPlugins { get; }
}
