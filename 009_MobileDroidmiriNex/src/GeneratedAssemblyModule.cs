using Mobile.Domain.Services;
using Mobile.Droid.Infrastructure.Views;
using Mobile.Droid.miriNex.Infrastructure.ActivityResultsHandling;
using Mobile.Droid.miriNex.Infrastructure.Amplitude;
using Mobile.Droid.miriNex.Infrastructure.FacebookServices.AppEvents;
using Mobile.Droid.miriNex.Infrastructure.FirebaseServices;
using Mobile.Droid.miriNex.Infrastructure.Localization;
using Mobile.Droid.miriNex.Navigation;
using Mobile.Droid.miriNex.Views;
using Mobile.Infrastructure.Analytic.CustomInAppEvents;
using Mobile.ViewModels.Services.Analytic;
using StrongInject;

namespace Mobile.Droid.miriNex
{
	// The app assembly's registrations, read by the container as the other assemblies' modules are: each
	// maps an implementation to the interface it is resolved as, one instance per container.
	[Register(typeof(ViewActionScheduler), Scope.SingleInstance, typeof(IViewActionScheduler))]
	[Register(typeof(ActivityResultsService), Scope.SingleInstance, typeof(IActivityResultsService))]
	[Register(typeof(LtrControlsGravityService), Scope.SingleInstance, typeof(ILtrControlsGravityService))]
	[Register(typeof(DataContextBundleService), Scope.SingleInstance, typeof(IDataContextBundleService))]
	[Register(typeof(DummyFacebookAppEventsLogger), Scope.SingleInstance, typeof(IFacebookAppEventsLogger))]
	[Register(typeof(DummyFirebaseAnalyticsService), Scope.SingleInstance, typeof(IFirebaseAnalyticsService))]
	[Register(typeof(DummyAmplitudeAnalyticsService), Scope.SingleInstance, typeof(IAmplitudeAnalyticsService))]
	public sealed class GeneratedAssemblyModule
	{
	}
}
