/*
 * Drives what the app does on launch with an optional deep link and push event. Start normalises
 * the link, lets several services inspect it, tracks signal-link opens and may begin partner-ID
 * loading. It then either shows the startup screen or runs a single pending navigation operation.
 * That operation builds a back stack from the link, falls back to the initial app screen when the
 * link is absent, invalid or yields nothing, and raises NavigatesEverywhereExceptLoginScreen after
 * navigating. If the login screen appears while navigation is still pending, the operation is
 * cancelled.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Application.Instrumentation;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.Analytic;
using Mobile.Domain.Analytic.Events;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Async;
using Mobile.Domain.CId;
using Mobile.Infrastructure.Analytic.CustomInAppEvents;
using Mobile.Infrastructure.DeepLinks.DeepLinkParserFactories;
using Mobile.Infrastructure.DeepLinks.SpecificPrefixDeepLinkParsers;
using Mobile.Infrastructure.DeepLinks.UITests;
using Mobile.Infrastructure.Partner;
using Mobile.Infrastructure.Server.Repositories.Social.InviteLinks;
using Mobile.Infrastructure.TestInstrumentation.WebDev;
using Mobile.ViewModels;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.AutoConnect;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Services.Progress;

namespace Mobile.Infrastructure.Bootstrapper;

[Export(typeof(IApplicationStartupHandler))]
public sealed class ApplicationStartupHandler : IApplicationStartupHandler
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(ApplicationStartupHandler));
    private readonly Lazy<IAnalyticService> _analyticService;
    private readonly IAppStartupTimeUtcHandler _appStartupTimeUtcHandler;
    private readonly Lazy<IAutoConnectService> _autoConnectService;
    private readonly IBuildConfiguration _buildConfiguration;
    private readonly Lazy<ICTraderDeepLinkIBParametersDetector> _cTraderDeepLinkIBParametersDetector;
    private readonly Lazy<IDeepLinkParserFactory> _deepLinkParserFactory;
    private readonly IFirebaseDynamicLinkTranslator _firebaseDynamicLinkTranslator;
    private readonly IFullScreenProgressService _fullScreenProgressService;
    private readonly Lazy<IInitialAppTypeProvider> _initialAppTypeProvider;
    private readonly ILoginScreenService _loginScreenService;
    private readonly INavigationService _navigationService;
    private readonly Lazy<IPartnerIdLoader> _partnerIdLoader;
    /// <summary>
    /// Wraps NavigateAsync so Start can launch it with the deep link as its state, and
    /// OnLoginScreenIsShown can cancel it.
    /// </summary>
    private readonly ISingularAsyncOperation _pendingNavigationAsyncOperation;
    private readonly Lazy<IStartupBackStackConfigurationFactory> _startupBackStackConfigurationFactory;
    private readonly Lazy<IStartupLinkProvider> _startupLinkProvider;
    private readonly IStartupSourceProvider _startupSourceProvider;
    private readonly Lazy<ITopViewModelService> _topViewModelService;

    private readonly Lazy<ITrySendTroubleShootingReportService> _trySendTroubleShootingReportService;

    private readonly Lazy<IUITestsStartedLinkService> _uiTestsStartedLinkServiceLazy;

    private readonly Lazy<IWebDevStartedLinkService> _webDevStartedLinkServiceLazy;

    public ApplicationStartupHandler(
        ISingularAsyncOperationFactory singularAsyncOperationFactory,
        IFullScreenProgressService fullScreenProgressService,
        Lazy<IAutoConnectService> autoConnectService,
        ILoginScreenService loginScreenService,
        INavigationService navigationService,
        Lazy<ITopViewModelService> topViewModelService,
        Lazy<IStartupBackStackConfigurationFactory> startupBackStackConfigurationFactory,
        Lazy<IStartupLinkProvider> startupLinkProvider,
        Lazy<IInitialAppTypeProvider> initialAppTypeProvider,
        Lazy<ITrySendTroubleShootingReportService> trySendTroubleShootingReportService,
        Lazy<ICTraderDeepLinkIBParametersDetector> cTraderDeepLinkIBParametersDetector,
        Lazy<IPartnerIdLoader> partnerIdLoader,
        Lazy<IDeepLinkParserFactory> deepLinkParserFactory,
        Lazy<IAnalyticService> analyticService,
        IStartupSourceProvider startupSourceProvider,
        IAppStartupTimeUtcHandler appStartupTimeUtcHandler,
        IBuildConfiguration buildConfiguration,
        Lazy<IUITestsStartedLinkService> uiTestsStartedLinkServiceLazy,
        Lazy<IWebDevStartedLinkService> webDevStartedLinkServiceLazy,
        IFirebaseDynamicLinkTranslator firebaseDynamicLinkTranslator)
    {
        _fullScreenProgressService = fullScreenProgressService;
        _autoConnectService = autoConnectService;
        _loginScreenService = loginScreenService;
        _navigationService = navigationService;
        _topViewModelService = topViewModelService;
        _startupBackStackConfigurationFactory = startupBackStackConfigurationFactory;
        _startupLinkProvider = startupLinkProvider;
        _initialAppTypeProvider = initialAppTypeProvider;
        _trySendTroubleShootingReportService = trySendTroubleShootingReportService;
        _cTraderDeepLinkIBParametersDetector = cTraderDeepLinkIBParametersDetector;
        _partnerIdLoader = partnerIdLoader;
        _deepLinkParserFactory = deepLinkParserFactory;
        _analyticService = analyticService;
        _startupSourceProvider = startupSourceProvider;
        _appStartupTimeUtcHandler = appStartupTimeUtcHandler;
        _buildConfiguration = buildConfiguration;
        _uiTestsStartedLinkServiceLazy = uiTestsStartedLinkServiceLazy;
        _webDevStartedLinkServiceLazy = webDevStartedLinkServiceLazy;
        _firebaseDynamicLinkTranslator = firebaseDynamicLinkTranslator;
        _pendingNavigationAsyncOperation = singularAsyncOperationFactory
            .Create(nameof(ApplicationStartupHandler), NavigateAsync);
        // Kept for the handler's lifetime and removed in Dispose; lets a login screen cancel
        // navigation that has not finished.
        _loginScreenService.LoginScreenIsShown += OnLoginScreenIsShown;
    }

    /// <summary>
    /// Raised after each back stack this handler sets, and never on the path where Start shows the
    /// startup screen instead.
    /// </summary>
    public event Action? NavigatesEverywhereExceptLoginScreen;
    public bool IsStarted { get; private set; }

    public void Start(string? deepLink, string? pushEvent)
    {
        // The link is translated first so every later step sees the same, possibly rewritten,
        // value.
        deepLink = _firebaseDynamicLinkTranslator.Translate(deepLink);

        _uiTestsStartedLinkServiceLazy.Value.ApplyIfNeeded(deepLink);
        _webDevStartedLinkServiceLazy.Value.ApplyIfNeeded(deepLink);
        _appStartupTimeUtcHandler.UpdateStartupUtcTimeIfNeeded();
        _trySendTroubleShootingReportService.Value.SendTroubleshootingIfNeeded(deepLink);
        _startupSourceProvider.SetSource(deepLink, pushEvent);
        // IsStarted becomes true only after the test hooks, startup time, troubleshooting check
        // and startup source have been handled, and before any navigation begins.
        IsStarted = true;
        _logger.Info(QALogsConstants.StartedWithDeepLink(deepLink));

        // IB parameters are stored before the OAuth check below, which reads a nickname back
        // through the same detector.
        _cTraderDeepLinkIBParametersDetector.Value.SaveIBParametersFromDeepLinkIfExist(deepLink);

        // The link is also handed to the startup link provider; NavigateAsync resets it once a
        // back stack has been built from the link.
        _startupLinkProvider.Value.TryToSetLink(deepLink);
        // Only an absolute URI with a non-empty path is checked for a signal link; a relative or
        // unparsable string skips the check entirely.
        if (string.IsNullOrEmpty(deepLink) == false
            && Uri.TryCreate(deepLink, UriKind.Absolute, out var uri)
            && uri.AbsolutePath.IsNullOrEmpty() == false)
        {
            // The path is unescaped so the parser sees decoded characters, e.g. %20 becomes a
            // space.
            var uriString = Uri.UnescapeDataString(uri.AbsolutePath);

            try
            {
                // The factory may return another parser type; the as-cast turns that into null, so
                // only links the signal parser also validates are tracked.
                var parser = _deepLinkParserFactory.Value.GetParser(uriString) as SignalDeepLinkParser;

                if (parser is not null && parser.IsValidUri(uriString))
                {
                    _analyticService.Value.Track(new AppIsOpenedWithSignalLinkEvent(deepLink));
                }
            }
            catch (Exception ex)
            {
                // Parsing failures are logged at Info and swallowed, so a malformed link does not
                // stop startup.
                _logger.Info(ex, $"Failed to parse deep link {deepLink}");
            }
        }

        // Partner-ID loading for an unauthorized OAuth session starts only when broker OAuth is
        // enabled, the startup screen is about to be shown, and a nickname was found in the saved
        // IB parameters.
        if (_buildConfiguration.IsBrokerOAuthEnabled
            && _loginScreenService.WillShowStartupScreen
            && _cTraderDeepLinkIBParametersDetector.Value.TryGetNickname(out var nickname))
        {
            StartLoadingPartnerIdForOAuthUnauthorizedSession(nickname);
        }

        // When the startup screen is shown, no navigation is started, and the link stays with the
        // startup link provider.
        if (_loginScreenService.TryShowStartupScreen())
        {
            return;
        }

        _pendingNavigationAsyncOperation.Start(deepLink);
    }

    /// <summary>
    /// Starts the load and discards the returned task, so Start continues without waiting for it.
    /// </summary>
    private void StartLoadingPartnerIdForOAuthUnauthorizedSession(string nickname)
    {
        _partnerIdLoader.Value
            .StartLoadPartnerIdAsync(nickname);
    }

    private void OnLoginScreenIsShown()
    {
        _logger.Info("Login screen is shown");

        if (_pendingNavigationAsyncOperation.IsCompleted)
        {
            return;
        }

        _logger.Info("Operation canceled");
        _pendingNavigationAsyncOperation.Cancel();
    }

    private async Task NavigateAsync(object? deeplink, IPublicCancellationToken cancellationToken)
    {
        // The full-screen loader stays up for the whole method, early returns included, because
        // both using scopes are disposed when it exits.
        using var item = _fullScreenProgressService.DisplayLoader();
        // Auto-connect is paused while navigating, and Connect is fired without awaiting its
        // result; the pause is released on every exit path.
        using (_autoConnectService.Value.Pause())
        {
            var link = deeplink as string;
            _autoConnectService.Value.Connect().IgnoreResult();
            // An empty or non-absolute link cannot describe a back stack, so the initial app
            // screen is used instead, but only if nothing navigatable is on top yet.
            if (link.IsNullOrEmpty() || Uri.TryCreate(link, UriKind.Absolute, out _) == false)
            {
                NavigateToAppIfNeeded();
                return;
            }

            _logger.Info("Wait for backstack");
            // The operation's token is passed in so that cancelling the pending operation can stop
            // the back stack build.
            var backStackConfiguration = await _startupBackStackConfigurationFactory.Value.CreateAsync(link!, cancellationToken);
            // The stored startup link is cleared once it has been turned into a back stack,
            // whether or not that stack is empty.
            _startupLinkProvider.Value.ResetLink();
            if (backStackConfiguration.BackStack.IsEmpty())
            {
                _logger.Info("Backstack is empty");
                NavigateToAppIfNeeded();
                return;
            }

            _logger.Info("Navigate to backstack");
            NavigateAndRaiseEvent(backStackConfiguration);
        }
    }

    /// <summary>
    /// Skips navigation when the top view model service already has a navigatable view model, so an
    /// existing screen is not replaced.
    /// </summary>
    private void NavigateToAppIfNeeded()
    {
        if (_topViewModelService.Value.NavigatableViewModel is null)
        {
            NavigateToApp();
        }
    }

    /// <summary>
    /// Falls back to a one-item back stack holding the initial app type.
    /// </summary>
    private void NavigateToApp()
    {
        NavigateAndRaiseEvent(new BackStackConfiguration(new[]
        {
            new BackStackConfigurationItem(_initialAppTypeProvider.Value.AppType)
        }));
    }

    private void NavigateAndRaiseEvent(IBackStackConfiguration configuration)
    {
        _navigationService.SetBackStack(configuration);
        NavigatesEverywhereExceptLoginScreen.Raise();
    }

    /// <summary>
    /// Disposes the pending operation, then unsubscribes so a later login screen event no longer
    /// reaches this handler.
    /// </summary>
    public void Dispose()
    {
        _pendingNavigationAsyncOperation.Dispose();
        _loginScreenService.LoginScreenIsShown -= OnLoginScreenIsShown;
    }
}
