using Mobile.Domain.Services;
using Mobile.Droid.Infrastructure.Views;
using Mobile.Droid.miriNex.Infrastructure.ActivityResultsHandling;
using Mobile.Droid.miriNex.Infrastructure.Amplitude;
using Mobile.Droid.miriNex.Infrastructure.FacebookServices.AppEvents;
using Mobile.Droid.miriNex.Configuration;
using Mobile.Droid.miriNex.Infrastructure.FirebaseServices;
using Mobile.Droid.miriNex.Infrastructure.App;
using Mobile.Droid.miriNex.Infrastructure.Instrumentation;
using Mobile.Droid.miriNex.Infrastructure.Network;
using Mobile.Droid.miriNex.Infrastructure.Persistence;
using Mobile.Droid.miriNex.Infrastructure.Pushes;
using Mobile.Domain.Application.Configuration;
using Mobile.Infrastructure.PlatformSpecificSettings;
using Mobile.Droid.miriNex.Infrastructure.Localization;
using Mobile.Droid.miriNex.Navigation;
using Mobile.Droid.miriNex.Views;
using Mobile.Infrastructure.Analytic.CustomInAppEvents;
using Mobile.Infrastructure.Configuration;
using Mobile.Infrastructure.Application.Startup.Main;
using Mobile.Droid.miriNex.Services;
using Mobile.Infrastructure.Network;
using Mobile.Connection.Http;
using Mobile.Droid.miriNex.Services.Network;
using Core.Tools.Application.Instrumentation;
using Mobile.ViewModels.Services.Analytic;
using Mobile.Infrastructure.FileManagement;
using Mobile.Droid.miriNex.Infrastructure.UIEvents;
using Mobile.Droid.miriNex.Infrastructure.ActivityLifecycle;
using Mobile.Infrastructure.Services;
using Core.Tools.Services;
using Mobile.Domain.Application;
using Mobile.Droid.miriNex.Infrastructure.App.States;
using Mobile.Infrastructure.Application;
using Mobile.Droid.Infrastructure.Application;
using Mobile.Droid.miriNex.Infrastructure.GooglePlayServices;
using Mobile.Infrastructure.Instrumentation.Log;
using Mobile.Domain.Instrumentation.Log;
using Mobile.Infrastructure.Instrumentation.ExceptionRecognizer;
using Mobile.Droid.miriNex.Infrastructure.WebViewsInfrastructure;
using Mobile.ViewModels.Services.WebViews;
using Mobile.Droid.miriNex.Services.WebViews;
using Mobile.Droid.miriNex.Services.MainActivity;
using Mobile.Droid.ViewModels.Navigation;
using Mobile.Droid.Infrastructure.Navigation;
using Mobile.Infrastructure.Instrumentation;
using Mobile.Domain.Network;
using Mobile.Droid.miriNex.Exceptions;
using Core.Tools.Application.Exceptions;
using Mobile.Droid.miriNex.Services.FileProvider;
using Mobile.Droid.Infrastructure.Services.FileProvider;
using Mobile.Infrastructure.Pushes;
using Mobile.Infrastructure.Pushes.Token;
using Mobile.Droid.miriNex.Infrastructure.Notifications;
using Mobile.Infrastructure.Notifications;
using Mobile.Droid.ViewModels.Settings.Alerts;
using Mobile.Droid.miriNex.Infrastructure.FacebookServices.Authentication;
using Mobile.Domain.CId.ThirdPartyAuthentication;
using Mobile.Droid.miriNex.Infrastructure.Chat;
using Mobile.Domain.Chat.Attachments;
using Mobile.Droid.Infrastructure.Chat.Attachments;
using Mobile.Droid.miriNex.Services.Browser;
using Mobile.ViewModels.Services.Browser;
using StrongInject;

namespace Mobile.Droid.miriNex.Infrastructure.Container
{
	// The app assembly's registrations (ExportAttribute is not used in this assembly; see
	// DroidExportAttributesAssertionService), read by the container as the other assemblies' modules are: each
	// maps an implementation to the interface it is resolved as, one instance per container.
	[Register(typeof(ViewActionScheduler), Scope.SingleInstance, typeof(IViewActionScheduler))]
	[Register(typeof(BindingBehaviorFactory), Scope.SingleInstance, typeof(IBindingBehaviorFactory))]
	[Register(typeof(Mobile.ViewModels.Apps.Menu.MenuViewModel), Scope.InstancePerDependency, typeof(Mobile.ViewModels.Apps.Menu.IMenuViewModel))]
	[Register(typeof(ActivityResultsService), Scope.SingleInstance, typeof(IActivityResultsService))]
	[Register(typeof(Mobile.Droid.miriNex.Services.DroidImageFromCommonResourcesProvider), Scope.SingleInstance, typeof(Mobile.Infrastructure.Broker.IImageFromCommonResourcesProvider))]
	[Register(typeof(LtrControlsGravityService), Scope.SingleInstance, typeof(ILtrControlsGravityService))]
	[Register(typeof(DataContextBundleService), Scope.SingleInstance, typeof(IDataContextBundleService))]
	[Register(typeof(DummyFacebookAppEventsLogger), Scope.SingleInstance, typeof(IFacebookAppEventsLogger))]
	[Register(typeof(DummyFirebaseAnalyticsService), Scope.SingleInstance, typeof(IFirebaseAnalyticsService))]
	[Register(typeof(DummyAmplitudeAnalyticsService), Scope.SingleInstance, typeof(IAmplitudeAnalyticsService))]
	[Register(typeof(UIThreadNavigationEvents), Scope.SingleInstance, typeof(IUIThreadNavigationEvents))]
	[Register(typeof(BackStackSynchronizationServiceFactory), Scope.SingleInstance, typeof(IBackStackSynchronizationServiceFactory))]
	[Register(typeof(DetectOSLanguageService), Scope.SingleInstance, typeof(IDetectOSLanguageService))]
	[Register(typeof(DroidUserMachineIdProvider), Scope.SingleInstance, typeof(IUserMachineIdProvider))]
	[Register(typeof(DroidDeviceInfoProvider), Scope.SingleInstance, typeof(IDeviceInfoProvider))]
	[Register(typeof(PushReceiver), Scope.SingleInstance, typeof(IPushReceiver))]
	[Register(typeof(DroidPlatformSpecificSettingsStorage), Scope.SingleInstance, typeof(IPlatformSpecificSettingsStorage))]
	[Register(typeof(DroidHttpClientFactory), Scope.SingleInstance, typeof(IHttpClientFactory))]
	[Register(typeof(DroidDownloadService), Scope.SingleInstance, typeof(IDownloadService))]
	[Register(typeof(AndroidRequestLogger), Scope.InstancePerDependency, typeof(Mobile.Connection.Connection.Pipelines.Logger.IRequestLogger))]
	[Register(typeof(DroidConnectivity), Scope.SingleInstance, typeof(IConnectivity))]
	[Register(typeof(DroidConnectivityValueSource), Scope.SingleInstance, typeof(IConnectivityMainThreadValueSource))]
	[Register(typeof(DroidConnectivityInfoLogger), Scope.SingleInstance, typeof(IDroidConnectivityInfoLogger))]
	[Register(typeof(MimeTypeDetectionService), Scope.SingleInstance, typeof(IMimeTypeDetectionService))]
	[Register(typeof(DroidMainApplicationInitializer), Scope.SingleInstance, typeof(IMainApplicationInitializer))]
	[Register(typeof(DroidAppDataDirectoryProvider), Scope.SingleInstance, typeof(IAppDataDirectoryProvider))]
	[Register(typeof(DroidKeyboardUIThreadEventsSource), Scope.SingleInstance, typeof(IKeyboardUIThreadEventsSource))]
	[Register(typeof(ActivitiesLifecycleEventsSource), Scope.SingleInstance, typeof(IActivitiesLifecycleEventsSource), typeof(IActivitiesLifecycleUIThreadEventsSource))]
	[Register(typeof(KillApplicationService), Scope.SingleInstance, typeof(IKillApplicationService))]
	[Register(typeof(DroidPlatformStoreService), Scope.SingleInstance, typeof(IPlatformStoreService))]
	[Register(typeof(DroidShouldShowOsDeprecatedWarningChecker), Scope.SingleInstance, typeof(Mobile.Infrastructure.Services.DeprecatedOsWarning.IShouldShowOsDeprecatedWarningChecker))]
	[Register(typeof(AliveApplicationState), Scope.SingleInstance, typeof(IAliveApplicationState))]
	[Register(typeof(ActivitiesLifecycleBasedApplicationLifecycleEventsSource), Scope.SingleInstance, typeof(IApplicationLifecycleEventsSource), typeof(IApplicationLifecycleUIThreadEventsSource))]
	[Register(typeof(GooglePlayServicesAvailabilityService), Scope.SingleInstance, typeof(IGooglePlayServicesAvailabilityService))]
	[Register(typeof(DroidConsoleLogTarget), Scope.InstancePerDependency, typeof(IConsoleLogEventsTarget))]
	[Register(typeof(DroidLogServiceFactory), Scope.SingleInstance, typeof(ILogServiceFactory))]
	[Register(typeof(DroidExceptionRecognizer), Scope.SingleInstance, typeof(IExceptionRecognizer))]
	[Register(typeof(DroidWebViewsCacheService), Scope.SingleInstance, typeof(IDroidWebViewsCacheService))]
	[Register(typeof(DroidWebViewFactory), Scope.SingleInstance, typeof(IWebViewFactory<DroidWebViewWrapper>))]
	[Register(typeof(MainActivityProvider), Scope.SingleInstance, typeof(IUIThreadMainActivityProvider), typeof(IMainThreadMainActivityProvider))]
	[Register(typeof(FinishActivityService), Scope.SingleInstance, typeof(IFinishActivityService))]
	[Register(typeof(TopFragmentUIThreadService), Scope.SingleInstance, typeof(ITopFragmentUIThreadService))]
	[Register(typeof(DroidExceptionHandler), Scope.SingleInstance, typeof(IMobileExceptionHandler))]
	[Register(typeof(DroidPublicSettingsGetRequestExceptionHandler), Scope.SingleInstance, typeof(IPublicSettingsGetRequestExceptionHandler))]
	[Register(typeof(DroidBrowserService), Scope.SingleInstance, typeof(IBrowserService))]
	[Register(typeof(Mobile.ViewModels.Services.Application.DummyOpenedFromFullScreenChartScreensService), Scope.SingleInstance, typeof(Mobile.ViewModels.Services.Application.IOpenedFromFullScreenChartScreensService))]
	[Register(typeof(Mobile.ViewModels.Services.Application.DefaultTabletPanelsStateService), Scope.SingleInstance, typeof(Mobile.ViewModels.Services.Application.ITabletPanelsStateService))]
	[Register(typeof(DroidNetworkConnectivityProvider), Scope.SingleInstance, typeof(INetworkConnectivityProvider))]
	[Register(typeof(ExceptionReasonExtractor), Scope.SingleInstance, typeof(IExceptionReasonExtractor))]
	[Register(typeof(FileProviderWrapper), Scope.SingleInstance, typeof(IFileProviderWrapper))]
	[Register(typeof(PushTokenLibrary), Scope.SingleInstance, typeof(IPushTokenLibrary))]
	[Register(typeof(PushTokenSource), Scope.SingleInstance, typeof(IPushTokenSource))]
	[Register(typeof(PlatformNotificationService), Scope.SingleInstance, typeof(IPlatformNotificationService))]
	[Register(typeof(NotificationsDefaultChannelProvider), Scope.SingleInstance, typeof(INotificationsDefaultChannelProvider))]
	[Register(typeof(DeviceNotificationsSettingsProvider), Scope.SingleInstance, typeof(IDeviceNotificationsSettingsProvider))]
	[Register(typeof(DummyFacebookTokenProvider), Scope.SingleInstance, typeof(IFacebookTokenProvider))]
	[Register(typeof(DroidChatAttachmentStorageLocationProvider), Scope.SingleInstance, typeof(IChatAttachmentStorageLocationProvider))]
	[Register(typeof(MediaStoreDownloadsCollectionService), Scope.SingleInstance, typeof(IMediaStoreDownloadsCollectionService))]
	[Register(typeof(DroidSharedAttachmentReader), Scope.SingleInstance, typeof(IDroidSharedAttachmentReader))]
	[Register(typeof(Mobile.Droid.miriNex.Services.DeviceMetricsProvider), Scope.SingleInstance, typeof(Mobile.Droid.ViewModels.Main.ScreenOrientation.IDeviceIdiomProvider), typeof(IDeviceMetricsProvider))]
	[Register(typeof(Mobile.Droid.miriNex.Services.Culture.PhoneCultureService), Scope.SingleInstance, typeof(Mobile.Droid.Infrastructure.Services.Culture.IPhoneCultureService))]
	[Register(typeof(DroidLanguageSwitchHandler), Scope.SingleInstance, typeof(Mobile.Infrastructure.Localization.ILanguageSwitchHandler))]
	[Register(typeof(ChatAttachmentStorageProvider), Scope.SingleInstance, typeof(IChatAttachmentStorage))]
	[Register(typeof(DroidCompressImageService), Scope.SingleInstance, typeof(ICompressImageService))]
	[Register(typeof(DroidFileAdapter), Scope.InstancePerDependency, typeof(Mobile.Domain.Services.Files.IFileAdapter))]
	[Register(typeof(Mobile.Droid.miriNex.Infrastructure.ThirdPartyAuthentication.Google.GoogleTokenReceiverFactory), Scope.SingleInstance, typeof(Mobile.Droid.Infrastructure.ThirdPartyAuthentication.Google.IGoogleTokenReceiverFactory))]
	[Register(typeof(DroidConnectivityInfoProvider), Scope.SingleInstance, typeof(IDroidConnectivityInfoProvider))]
	[Register(typeof(DroidConnectivityTroubleshootingStateProvider), Scope.SingleInstance, typeof(ITroubleshootingServiceStateProvider))]
	[Register(typeof(Mobile.Droid.miriNex.Views.Chart.Dimensions), Scope.SingleInstance, typeof(Mobile.ViewModels.Chart.Context.IDimensions))]
	[Register(typeof(Mobile.Droid.miriNex.Services.Charts.AndroidChartYAxisWidthCalculationService), Scope.SingleInstance, typeof(Mobile.ViewModels.Chart.Services.IChartYAxisWidthCalculationService))]
	[Register(typeof(Mobile.Droid.miriNex.Views.GestureRecognizers.DroidChartGestureRecognizerFactory), Scope.SingleInstance, typeof(Mobile.ViewModels.Base.MvcAbstractions.ISingleTapGestureRecognizerFactory), typeof(Mobile.ViewModels.Base.MvcAbstractions.ISinglePointerScrollGestureRecognizerFactory), typeof(Mobile.ViewModels.Base.MvcAbstractions.ITouchGestureRecognizerFactory), typeof(Mobile.ViewModels.Base.MvcAbstractions.ILongTapGestureRecognizerFactory))]
	[Register(typeof(Mobile.Droid.miriNex.Infrastructure.Chart.DroidDrawingPlacementModeDetectionService), Scope.SingleInstance, typeof(Mobile.Domain.Drawings.PlacementMode.IDrawingPlacementModeDetectionService))]
	public sealed class DroidDIContainerRegistrations
	{
	}
}
