/*
 * Gives the whole process static access to a set of application services, each wrapped in Lazy<T>
 * so that no service is created until something first reads it. The container builds this exported
 * class and passes one Lazy wrapper per service to the constructor, which copies each wrapper into
 * a static field. The static read-only properties then return the Value of those stored wrappers.
 * Order matters: an instance has to be constructed before any static property is read, because
 * every static field stays null until the constructor runs.
 */
#nullable enable

using System;
using Core.Container;
using Core.Tools.Application;
using Core.Tools.Cancellation;
using Core.Tools.Services;
using Core.Tools.Timers.UIThreadTimer;
using Mobile.Domain.Analytic;
using Mobile.Domain.Application;
using Mobile.Infrastructure.Application.Startup;
using Mobile.Infrastructure.Analytic.Branch;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Application.Themes;
using Mobile.Domain.CId.Configurations;
using Mobile.Domain.Instrumentation.Log;
using Mobile.Domain.Services;
using Mobile.Domain.Services.Apps;
using Mobile.Domain.Services.Email;
using Mobile.Infrastructure.Bootstrapper;
using Mobile.Infrastructure.Services;
using Mobile.Infrastructure.Services.QrCode;
using Core.Tools.FileManagement;
using Mobile.Views.Drawings;
using Mobile.Views.TrendBars;
using Mobile.ViewModels.Apps.Invite.WebViewInteractionServices;
using Mobile.ViewModels.Apps.TradeApp.History.DealDetails.Cards.Closing.Services;
using Mobile.ViewModels.Chart.Colors;
using Mobile.ViewModels.Chart.Controllers;
using Mobile.ViewModels.Chart.Drawings;
using Mobile.ViewModels.Chart.Services;
using Mobile.ViewModels.Chart.Trades;
using Mobile.ViewModels.Commands.SkipQuickClickCommand;
using Mobile.ViewModels.Dialogs.ColorPicker;
using Mobile.ViewModels.Localization;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.DeviceOrientation;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Services.Navigation.BackStack;
using Mobile.Infrastructure.Server.Symbol.Quotes;
using Mobile.Infrastructure.WebView;
using Mobile.Infrastructure.WebView.Plugins;
using Mobile.Infrastructure.Analytic.CustomInAppEvents;

namespace Mobile.Infrastructure
{
  /// <summary>
  /// The type is exported with no instance kind or contract type, unlike DeviceInfoService, which
  /// passes both. Its public surface is static, so the constructed instance matters only for the
  /// side effect of its constructor filling the static fields.
  /// </summary>
  [Export]
  public class CommonInfrastructureServices
  {
    /// <summary>
    /// These fields are static, so all instances share them. Each field stays null until the
    /// constructor assigns it. A static property read before then dereferences null and throws
    /// NullReferenceException instead of returning a service.
    /// </summary>
    private static Lazy<IWebViewPluginStoreUrlValidator> _miriNexStoreUrlValidatorLazy;
    private static Lazy<IBranchLaunchUrlListener> _branchLaunchUrlListenerLazy;
    private static Lazy<ISkipQuickClickCommandFactory> _skipQuickClickCommandFactoryLazy;
    private static Lazy<IColorConfigurationProvider> _colorConfigurationProviderLazy;
    private static Lazy<IAnalyticService> _analyticServiceLazy;
    private static Lazy<IUIThreadTopViewModelService> _topViewModelServiceLazy;
    private static Lazy<IBrokerSpecificStringsProvider> _brokerSpecificStringsProviderLazy;
    private static Lazy<IThemeProvider> _themeProviderLazy;
    private static Lazy<IUrlUpdateRequester> _urlUpdateRequesterLazy;
    private static Lazy<IClosingDealChartBarWidthCalculator> _closingDealChartBarWidthCalculatorLazy;
    private static Lazy<IYTransformationCalculationService> _yTransformationCalculationServiceLazy;
    private static Lazy<IGarbageCollectionService> _garbageCollectionServiceLazy;
    private static Lazy<IApplicationStartupHandler> _applicationStartupHandlerLazy;
    private static Lazy<IScreenAnalyticService> _screenAnalyticServiceLazy;
    private static Lazy<IDialogService> _dialogServiceLazy;
    private static Lazy<IKillApplicationService> _killApplicationServiceLazy;
    private static Lazy<IQrCodeGenerator> _qrCodeGeneratorLazy;
    private static Lazy<IDrawingRenderer> _drawingRendererLazy;
    private static Lazy<IGestureCoordinator> _gestureCoordinatorLazy;
    /// <summary>
    /// This field holds a Lazy wrapper like its neighbours, even though its name has no Lazy
    /// suffix. The constructor parameter and the DrawingsControllerFactory property use the same
    /// spelling, so search for this exact name when tracing it.
    /// </summary>
    private static Lazy<IDrawingsControllerFactory> _drawingsControllerFactory;
    private static Lazy<IUIThreadTimerFactory> _uiThreadTimerFactoryLazy;
    private static Lazy<ITrendBarDrawerFactory> _trendBarDrawerFactoryLazy;
    private static Lazy<IZoomService> _zoomServiceLazy;
    private static Lazy<IDeviceOrientationProvider> _deviceOrientationProviderLazy;
    private static Lazy<ICrosshairPanelControllerFactory> _crosshairPanelControllerFactoryLazy;
    private static Lazy<IColorSelectionService> _colorSelectionServiceLazy;
    private static Lazy<IWebViewMessageTypeParser> _webViewMessageTypeParserLazy;
    private static Lazy<IWebViewMessageDispatcher> _webViewMessageDispatcherLazy;
    private static Lazy<INavigateToCopyStrategyDetailsPageService> _navigateToCopyStrategyDetailsPageServiceLazy;
    private static Lazy<IPrivateCancellationTokenFactory> _privateCancellationTokenFactoryLazy;
    private static Lazy<INavigateToManageProfileService> _navigateToManageProfileServiceLazy;
    private static Lazy<ISaveStringAsCsvFile> _saveStringAsCsvFileLazy;
    private static Lazy<ISendFirebaseEventOnUrlChangedMainThreadService> _sendFirebaseEventOnUrlChangedMainThreadServiceLazy;
    private static Lazy<ISendEmailService> _sendEmailServiceLazy;
    private static Lazy<ILogServiceProvider> _logServiceProviderLazy;
    private static Lazy<IChartPriceScrollableCollectionControllerFactory> _chartPriceScrollableCollectionControllerFactoryLazy;
    private static Lazy<IFileService> _fileServiceLazy;
    private static Lazy<IApplicationSettingsFolderPathService> _applicationSettingsFolderPathServiceLazy;
    private static Lazy<IUIThreadViewShownEventSource> _uiThreadViewShownEventSourceLazy;
    private static Lazy<IAmplitudeAnalyticsService> _amplitudeAnalyticsServiceLazy;
    private static Lazy<IFirebaseDynamicLinksSetter> _firebaseDynamicLinksSetterLazy;
    private static Lazy<IFirebaseDynamicLinkTranslator> _firebaseDynamicLinkTranslatorLazy;
    private static Lazy<IMainMenuVisibilityService> _mainMenuVisibilityServiceLazy;
    private static Lazy<IDeviceInfoProvider> _deviceInfoProviderLazy;
    private static Lazy<IAppServicesInitializedTaskProvider> _appServicesInitializedTaskProviderLazy;
    private static Lazy<IExternalAppUrlService> _externalAppUrlServiceLazy;
    private static Lazy<ISpotQuoteReceiveClient> _spotQuoteReceiveClientLazy;
    private static Lazy<IDelayInitializationServiceProvider> _delayedInitializationServiceProviderLazy;
    private static Lazy<IDealsCacheFolderPathService> _dealsCacheFolderPathServiceLazy;
    private static Lazy<ICurrentAppService> _currentAppServiceLazy;
    private static Lazy<IPluginMessageDispatcher> _pluginMessageDispatcherLazy;

    /// <summary>
    /// An instance constructor writes static state here. Every new instance replaces all the stored
    /// wrappers for every reader in the process. After a second construction, properties return
    /// services from the newest wrappers, and services already created by the earlier wrappers are
    /// not reused. The parameter order follows neither the field order nor the property order.
    /// Adding a service means keeping four places in step: the field, the parameter, the assignment
    /// and the property.
    /// </summary>
    public CommonInfrastructureServices(Lazy<ISkipQuickClickCommandFactory> skipQuickClickCommandFactoryLazy, Lazy<IColorConfigurationProvider> colorConfigurationProviderLazy, Lazy<IAnalyticService> analyticServiceLazy, Lazy<IUIThreadTopViewModelService> topViewModelServiceLazy, Lazy<IBrokerSpecificStringsProvider> brokerSpecificStringsProviderLazy, Lazy<IThemeProvider> themeProviderLazy, Lazy<IUrlUpdateRequester> urlUpdateRequesterLazy, Lazy<IClosingDealChartBarWidthCalculator> closingDealChartBarWidthCalculatorLazy, Lazy<IYTransformationCalculationService> yTransformationCalculationServiceLazy, Lazy<IGarbageCollectionService> garbageCollectionServiceLazy, Lazy<IApplicationStartupHandler> applicationStartupHandlerLazy, Lazy<IScreenAnalyticService> screenAnalyticServiceLazy, Lazy<IDialogService> dialogServiceLazy, Lazy<IKillApplicationService> killApplicationServiceLazy, Lazy<IQrCodeGenerator> qrCodeGeneratorLazy, Lazy<IDrawingRenderer> drawingRendererLazy, Lazy<IGestureCoordinator> gestureCoordinatorLazy, Lazy<IDrawingsControllerFactory> drawingsControllerFactory, Lazy<IUIThreadTimerFactory> uiThreadTimerFactoryLazy, Lazy<ITrendBarDrawerFactory> trendBarDrawerFactoryLazy, Lazy<IZoomService> zoomServiceLazy, Lazy<ICrosshairPanelControllerFactory> crosshairPanelControllerFactoryLazy, Lazy<IColorSelectionService> colorSelectionServiceLazy, Lazy<IWebViewMessageTypeParser> webViewMessageTypeParserLazy, Lazy<IWebViewMessageDispatcher> webViewMessageDispatcherLazy, Lazy<INavigateToCopyStrategyDetailsPageService> navigateToCopyStrategyDetailsPageServiceLazy, Lazy<IPrivateCancellationTokenFactory> privateCancellationTokenFactoryLazy, Lazy<INavigateToManageProfileService> navigateToManageProfileServiceLazy, Lazy<ISaveStringAsCsvFile> saveStringAsCsvFileLazy, Lazy<ISendFirebaseEventOnUrlChangedMainThreadService> sendFirebaseEventOnUrlChangedMainThreadServiceLazy, Lazy<ISendEmailService> sendEmailServiceLazy, Lazy<ILogServiceProvider> logServiceProviderLazy, Lazy<IChartPriceScrollableCollectionControllerFactory> chartPriceScrollableCollectionControllerFactoryLazy, Lazy<IFileService> fileServiceLazy, Lazy<IApplicationSettingsFolderPathService> applicationSettingsFolderPathServiceLazy, Lazy<IDeviceOrientationProvider> deviceOrientationProviderLazy, Lazy<IBranchLaunchUrlListener> branchLaunchUrlListenerLazy, Lazy<IUIThreadViewShownEventSource> uiThreadViewShownEventSourceLazy, Lazy<IAmplitudeAnalyticsService> amplitudeAnalyticsServiceLazy, Lazy<IFirebaseDynamicLinksSetter> firebaseDynamicLinksSetterLazy, Lazy<IFirebaseDynamicLinkTranslator> firebaseDynamicLinkTranslatorLazy, Lazy<IMainMenuVisibilityService> mainMenuVisibilityServiceLazy, Lazy<IDeviceInfoProvider> deviceInfoProviderLazy, Lazy<IAppServicesInitializedTaskProvider> appServicesInitializedTaskProviderLazy, Lazy<IExternalAppUrlService> externalAppUrlServiceLazy, Lazy<ISpotQuoteReceiveClient> spotQuoteReceiveClientLazy, Lazy<IDelayInitializationServiceProvider> delayedInitializationServiceProviderLazy, Lazy<IDealsCacheFolderPathService> dealsCacheFolderPathServiceLazy, Lazy<ICurrentAppService> currentAppServiceLazy, Lazy<IPluginMessageDispatcher> pluginMessageDispatcherLazy, Lazy<IWebViewPluginStoreUrlValidator> miriNexStoreUrlValidatorLazy)
    {
      // The parameters are stored without null checks. A null wrapper passed here therefore only
      // fails when its property is first read, which can be far from this constructor.
      _skipQuickClickCommandFactoryLazy = skipQuickClickCommandFactoryLazy;
      _colorConfigurationProviderLazy = colorConfigurationProviderLazy;
      _analyticServiceLazy = analyticServiceLazy;
      _topViewModelServiceLazy = topViewModelServiceLazy;
      _brokerSpecificStringsProviderLazy = brokerSpecificStringsProviderLazy;
      _themeProviderLazy = themeProviderLazy;
      _urlUpdateRequesterLazy = urlUpdateRequesterLazy;
      _closingDealChartBarWidthCalculatorLazy = closingDealChartBarWidthCalculatorLazy;
      _yTransformationCalculationServiceLazy = yTransformationCalculationServiceLazy;
      _garbageCollectionServiceLazy = garbageCollectionServiceLazy;
      _applicationStartupHandlerLazy = applicationStartupHandlerLazy;
      _screenAnalyticServiceLazy = screenAnalyticServiceLazy;
      _dialogServiceLazy = dialogServiceLazy;
      _killApplicationServiceLazy = killApplicationServiceLazy;
      _qrCodeGeneratorLazy = qrCodeGeneratorLazy;
      _drawingRendererLazy = drawingRendererLazy;
      _gestureCoordinatorLazy = gestureCoordinatorLazy;
      _drawingsControllerFactory = drawingsControllerFactory;
      _uiThreadTimerFactoryLazy = uiThreadTimerFactoryLazy;
      _trendBarDrawerFactoryLazy = trendBarDrawerFactoryLazy;
      _zoomServiceLazy = zoomServiceLazy;
      _deviceOrientationProviderLazy = deviceOrientationProviderLazy;
      _crosshairPanelControllerFactoryLazy = crosshairPanelControllerFactoryLazy;
      _colorSelectionServiceLazy = colorSelectionServiceLazy;
      _webViewMessageTypeParserLazy = webViewMessageTypeParserLazy;
      _webViewMessageDispatcherLazy = webViewMessageDispatcherLazy;
      _navigateToCopyStrategyDetailsPageServiceLazy = navigateToCopyStrategyDetailsPageServiceLazy;
      _privateCancellationTokenFactoryLazy = privateCancellationTokenFactoryLazy;
      _navigateToManageProfileServiceLazy = navigateToManageProfileServiceLazy;
      _saveStringAsCsvFileLazy = saveStringAsCsvFileLazy;
      _sendFirebaseEventOnUrlChangedMainThreadServiceLazy = sendFirebaseEventOnUrlChangedMainThreadServiceLazy;
      _sendEmailServiceLazy = sendEmailServiceLazy;
      _logServiceProviderLazy = logServiceProviderLazy;
      _chartPriceScrollableCollectionControllerFactoryLazy = chartPriceScrollableCollectionControllerFactoryLazy;
      _fileServiceLazy = fileServiceLazy;
      _applicationSettingsFolderPathServiceLazy = applicationSettingsFolderPathServiceLazy;
      // The assignments below do not follow parameter order either. Matching is by name only, so
      // the list has to be checked by name when a service is added or removed.
      _branchLaunchUrlListenerLazy = branchLaunchUrlListenerLazy;
      _uiThreadViewShownEventSourceLazy = uiThreadViewShownEventSourceLazy;
      _amplitudeAnalyticsServiceLazy = amplitudeAnalyticsServiceLazy;
      _firebaseDynamicLinksSetterLazy = firebaseDynamicLinksSetterLazy;
      _firebaseDynamicLinkTranslatorLazy = firebaseDynamicLinkTranslatorLazy;
      _mainMenuVisibilityServiceLazy = mainMenuVisibilityServiceLazy;
      _deviceInfoProviderLazy = deviceInfoProviderLazy;
      _appServicesInitializedTaskProviderLazy = appServicesInitializedTaskProviderLazy;
      _externalAppUrlServiceLazy = externalAppUrlServiceLazy;
      _spotQuoteReceiveClientLazy = spotQuoteReceiveClientLazy;
      _delayedInitializationServiceProviderLazy = delayedInitializationServiceProviderLazy;
      _dealsCacheFolderPathServiceLazy = dealsCacheFolderPathServiceLazy;
      _currentAppServiceLazy = currentAppServiceLazy;
      _pluginMessageDispatcherLazy = pluginMessageDispatcherLazy;
      _miriNexStoreUrlValidatorLazy = miriNexStoreUrlValidatorLazy;
    }

    /// <summary>
    /// Each property reads Lazy&lt;T&gt;.Value. On the first read for a given wrapper, the wrapper
    /// runs the factory the container supplied and caches the result. Every later read of that
    /// wrapper returns the same cached object. For example, two reads of
    /// SkipQuickClickCommandFactory between constructions create the factory once and return it
    /// twice.
    /// </summary>
    public static ISkipQuickClickCommandFactory SkipQuickClickCommandFactory => _skipQuickClickCommandFactoryLazy.Value;
    public static IColorConfigurationProvider ColorConfigurationProvider => _colorConfigurationProviderLazy.Value;
    public static IAnalyticService AnalyticService => _analyticServiceLazy.Value;
    public static IUIThreadTopViewModelService TopViewModelService => _topViewModelServiceLazy.Value;
    public static IBrokerSpecificStringsProvider BrokerSpecificStringsProvider => _brokerSpecificStringsProviderLazy.Value;
    public static IUrlUpdateRequester UrlUpdateRequester => _urlUpdateRequesterLazy.Value;
    public static IThemeProvider ThemeProvider => _themeProviderLazy.Value;
    public static IClosingDealChartBarWidthCalculator ClosingDealChartBarWidthCalculator => _closingDealChartBarWidthCalculatorLazy.Value;
    public static IYTransformationCalculationService YTransformationCalculationService => _yTransformationCalculationServiceLazy.Value;
    public static IGarbageCollectionService GarbageCollectionService => _garbageCollectionServiceLazy.Value;
    public static IApplicationStartupHandler ApplicationStartupHandler => _applicationStartupHandlerLazy.Value;
    public static IScreenAnalyticService ScreenAnalyticService => _screenAnalyticServiceLazy.Value;
    public static IDialogService DialogService => _dialogServiceLazy.Value;
    public static IKillApplicationService KillApplicationService => _killApplicationServiceLazy.Value;
    public static IQrCodeGenerator QrCodeGenerator => _qrCodeGeneratorLazy.Value;
    public static IDrawingRenderer DrawingRenderer => _drawingRendererLazy.Value;
    public static IGestureCoordinator GestureCoordinator => _gestureCoordinatorLazy.Value;
    public static IDrawingsControllerFactory DrawingsControllerFactory => _drawingsControllerFactory.Value;
    public static IUIThreadTimerFactory UIThreadTimerFactory => _uiThreadTimerFactoryLazy.Value;
    public static ITrendBarDrawerFactory TrendBarDrawerFactory => _trendBarDrawerFactoryLazy.Value;
    public static IZoomService ZoomService => _zoomServiceLazy.Value;
    public static ICrosshairPanelControllerFactory CrosshairPanelControllerFactory => _crosshairPanelControllerFactoryLazy.Value;
    public static IColorSelectionService ColorSelectionService => _colorSelectionServiceLazy.Value;
    public static IWebViewMessageTypeParser WebViewMessageTypeParser => _webViewMessageTypeParserLazy.Value;
    public static IWebViewMessageDispatcher WebViewMessageDispatcher => _webViewMessageDispatcherLazy.Value;
    public static INavigateToCopyStrategyDetailsPageService NavigateToCopyStrategyDetailsPageService => _navigateToCopyStrategyDetailsPageServiceLazy.Value;
    public static IPrivateCancellationTokenFactory PrivateCancellationTokenFactory => _privateCancellationTokenFactoryLazy.Value;
    public static INavigateToManageProfileService NavigateToManageProfileService => _navigateToManageProfileServiceLazy.Value;
    public static ISaveStringAsCsvFile SaveStringAsCsvFile => _saveStringAsCsvFileLazy.Value;
    public static ISendFirebaseEventOnUrlChangedMainThreadService SendFirebaseEventOnUrlChangedMainThreadService => _sendFirebaseEventOnUrlChangedMainThreadServiceLazy.Value;
    public static ISendEmailService SendEmailService => _sendEmailServiceLazy.Value;
    public static ILogServiceProvider LogServiceProvider => _logServiceProviderLazy.Value;
    public static IChartPriceScrollableCollectionControllerFactory ChartPriceScrollableCollectionControllerFactory => _chartPriceScrollableCollectionControllerFactoryLazy.Value;
    public static IFileService FileService => _fileServiceLazy.Value;
    /// <summary>
    /// The folder-path and file services here are returned the same lazy way as the chart and UI
    /// services above. Reading any property outside this group does not create these services.
    /// </summary>
    public static IDealsCacheFolderPathService DealsCacheFolderPathService => _dealsCacheFolderPathServiceLazy.Value;
    public static IApplicationSettingsFolderPathService ApplicationSettingsFolderPathService => _applicationSettingsFolderPathServiceLazy.Value;
    public static IDeviceOrientationProvider DeviceOrientationProvider => _deviceOrientationProviderLazy.Value;
    public static IBranchLaunchUrlListener BranchLaunchUrlListener => _branchLaunchUrlListenerLazy.Value;
    public static IUIThreadViewShownEventSource UIThreadViewShownEventSource => _uiThreadViewShownEventSourceLazy.Value;
    public static IFirebaseDynamicLinksSetter FirebaseDynamicLinksSetter => _firebaseDynamicLinksSetterLazy.Value;
    public static IFirebaseDynamicLinkTranslator FirebaseDynamicLinkTranslator => _firebaseDynamicLinkTranslatorLazy.Value;
    public static IMainMenuVisibilityService MainMenuVisibilityService => _mainMenuVisibilityServiceLazy.Value;
    public static IDeviceInfoProvider DeviceInfoProvider => _deviceInfoProviderLazy.Value;
    public static IAppServicesInitializedTaskProvider AppServicesInitializedTaskProvider => _appServicesInitializedTaskProviderLazy.Value;
    public static IExternalAppUrlService ExternalAppUrlService => _externalAppUrlServiceLazy.Value;
    public static ISpotQuoteReceiveClient SpotQuoteReceiveClient => _spotQuoteReceiveClientLazy.Value;
    public static IPluginMessageDispatcher PluginMessageDispatcher => _pluginMessageDispatcherLazy.Value;
    public static ICurrentAppService CurrentAppService => _currentAppServiceLazy.Value;
    /// <summary>
    /// From this point, the properties are again ordered independently of the constructor. The
    /// validator's getter is backed by a field whose name differs from the property name.
    /// </summary>
    public static IAmplitudeAnalyticsService AmplitudeAnalyticsService => _amplitudeAnalyticsServiceLazy.Value;
    /// <summary>
    /// Backed by _miriNexStoreUrlValidatorLazy, which is filled from the last constructor
    /// parameter.
    /// </summary>
    public static IWebViewPluginStoreUrlValidator WebViewPluginStoreUrlValidator => _miriNexStoreUrlValidatorLazy.Value;
  }
}
