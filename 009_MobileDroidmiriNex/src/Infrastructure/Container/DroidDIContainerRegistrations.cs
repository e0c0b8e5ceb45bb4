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
using StrongInject;

namespace Mobile.Droid.miriNex.Infrastructure.Container
{
	// The app assembly's registrations (ExportAttribute is not used in this assembly; see
	// DroidExportAttributesAssertionService), read by the container as the other assemblies' modules are: each
	// maps an implementation to the interface it is resolved as, one instance per container.
	[Register(typeof(ViewActionScheduler), Scope.SingleInstance, typeof(IViewActionScheduler))]
	[Register(typeof(ActivityResultsService), Scope.SingleInstance, typeof(IActivityResultsService))]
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
	[Register(typeof(DroidConnectivity), Scope.SingleInstance, typeof(IConnectivity))]
	[Register(typeof(DroidConnectivityValueSource), Scope.SingleInstance, typeof(IConnectivityMainThreadValueSource))]
	[Register(typeof(DroidConnectivityInfoLogger), Scope.SingleInstance, typeof(IDroidConnectivityInfoLogger))]
	[Register(typeof(MimeTypeDetectionService), Scope.SingleInstance, typeof(IMimeTypeDetectionService))]
	[Register(typeof(DroidMainApplicationInitializer), Scope.SingleInstance, typeof(IMainApplicationInitializer))]
	public sealed class DroidDIContainerRegistrations
	{
	}
}
