/*
 * Registers Android infrastructure services with the StrongInject container through class-level
 * Register attributes, so the class body stays empty. Each attribute names a concrete type, a
 * scope and the service type it is resolved as. Every registration here uses Scope.SingleInstance,
 * so each service resolves to one shared instance per container. Most of the shown services also
 * carry matching Core.Container Export attributes with InstanceKind.Singleton, so they are
 * declared singletons in both containers. CacheUIThreadService is registered as an open generic,
 * which gives each closed key and value pair its own singleton.
 */
using Core.Tools.Callbacks;
using Mobile.Connection.Http;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.CId.ThirdPartyAuthentication;
using Mobile.Droid.Infrastructure.Analytic.Monitors;
using Mobile.Droid.Infrastructure.Application;
using Mobile.Droid.Infrastructure.CallbacksExtensions;
using Mobile.Droid.Infrastructure.Connection;
using Mobile.Droid.Infrastructure.Connection.Http;
using Mobile.Droid.Infrastructure.Html;
using Mobile.Droid.Infrastructure.Localization;
using Mobile.Droid.Infrastructure.Navigation;
using Mobile.Droid.Infrastructure.Services;
using Mobile.Droid.Infrastructure.Services.File;
using Mobile.Droid.Infrastructure.Services.SharedPreferences;
using Mobile.Droid.Infrastructure.ThirdPartyAuthentication;
using Mobile.Droid.Infrastructure.ThirdPartyAuthentication.Google;
using Mobile.Droid.Infrastructure.Warmup;
using Mobile.Infrastructure.Analytic.Monitors;
using Mobile.Infrastructure.Server.Connections;
using Mobile.Infrastructure.Server.Services;
using Mobile.ViewModels.Chart.Targets.Bbsp;
using Mobile.ViewModels.Localization;
using Mobile.ViewModels.Services;
using StrongInject;

namespace Mobile.Droid.Infrastructure
{
	// Attribute order does not matter, but each service type should appear once, or the container
	// has two candidates for it. Open generics such as CacheUIThreadService<,> must be paired with
	// an open interface with the same number of type parameters. WarmUpServiceManager is
	// registered under its own type, because it implements no service interface and is resolved
	// directly. DummyDroidLocalHostChecker is the only implementation bound to ILocalHostChecker
	// here.
	[Register(typeof(DroidAnalyticServiceDeviceTokenSender),
		Scope.SingleInstance,
		typeof(IAnalyticServiceDeviceTokenSender))]
	[Register(typeof(AndroidPlatformKindProvider),
		Scope.SingleInstance,
		typeof(IPlatformKindProvider))]
	[Register(typeof(ForegroundUIThreadApplicationState),
		Scope.SingleInstance,
		typeof(IForegroundUIThreadApplicationState))]
	[Register(typeof(TrimMemoryStatusService),
		Scope.SingleInstance,
		typeof(ITrimMemoryStatusService))]
	[Register(typeof(DroidCancelableActionFactory),
		Scope.SingleInstance,
		typeof(ICancelableActionFactory))]
	[Register(typeof(DroidConnectionAllowanceService),
		Scope.SingleInstance,
		typeof(IConnectionAllowanceService))]
	[Register(typeof(DummyDroidLocalHostChecker),
		Scope.SingleInstance,
		typeof(ILocalHostChecker))]
	[Register(typeof(DroidBbspHtmlCodeStyler),
		Scope.SingleInstance,
		typeof(IBbspHtmlCodeStyler))]
	[Register(typeof(DroidSpecificStringProvider),
		Scope.SingleInstance,
		typeof(IPlatformSpecificStringProvider))]
	[Register(typeof(BackPressedUIThreadHandler),
		Scope.SingleInstance,
		typeof(IBackPressedUIThreadHandler))]
	[Register(typeof(HideKeyboardOnNavigationMonitor),
		Scope.SingleInstance,
		typeof(IHideKeyboardOnNavigationMonitor))]
	[Register(typeof(AndroidApplicationTypeStringProvider),
		Scope.SingleInstance,
		typeof(IApplicationTypeStringProvider))]
	[Register(typeof(AndroidPlatformNameProvider),
		Scope.SingleInstance,
		typeof(IPlatformNameProvider))]
	[Register(typeof(CacheUIThreadService<,>),
		Scope.SingleInstance,
		typeof(ICacheUIThreadService<,>))]
	[Register(typeof(DeviceInfoService),
		Scope.SingleInstance,
		typeof(IDeviceInfoService))]
	[Register(typeof(DroidChannelProvider),
		Scope.SingleInstance,
		typeof(IChannelProvider))]
	[Register(typeof(DroidMemoryCleanupUIThreadService),
		Scope.SingleInstance,
		typeof(IDroidMemoryCleanupUIThreadService))]
	[Register(typeof(TemporarySharedFilesService),
		Scope.SingleInstance,
		typeof(ITemporarySharedFilesService))]
	[Register(typeof(NotificationIdGenerator),
		Scope.SingleInstance,
		typeof(INotificationIdGenerator))]
	[Register(typeof(OneTimeOperationSchedulerFactory),
		Scope.SingleInstance,
		typeof(IOneTimeOperationSchedulerFactory))]
	[Register(typeof(SaveCurrentCultureToDroidSharedPreferencesMonitor),
		Scope.SingleInstance,
		typeof(ISaveCurrentCultureToDroidSharedPreferencesMonitor))]
	[Register(typeof(AppleTokenProvider),
		Scope.SingleInstance,
		typeof(IAppleTokenProvider))]
	[Register(typeof(GoogleTokenProvider),
		Scope.SingleInstance,
		typeof(IGoogleTokenProvider))]
	[Register(typeof(WarmUpServiceManager),
		Scope.SingleInstance,
		typeof(WarmUpServiceManager))]
	public sealed class GeneratedAssemblyModule
	{
	}
}
