using Mobile.Droid.Infrastructure.Application;
using Mobile.Droid.Infrastructure.Navigation;
using Mobile.Droid.Infrastructure.Services;
using Mobile.Droid.Infrastructure.Services.SharedPreferences;
using Mobile.Droid.Infrastructure.Views;
using Mobile.Droid.miriNex.Infrastructure.ActivityResultsHandling;
using Mobile.Droid.miriNex.Infrastructure.Localization;
using Mobile.Droid.miriNex.Infrastructure.Pushes;
using Mobile.Droid.miriNex.Navigation;
using Mobile.Infrastructure.Pushes.Token;
using Mobile.Infrastructure.Services;
using Mobile.ViewModels.Chart.Services;
using Mobile.ViewModels.Localization;
using Mobile.ViewModels.Services.Browser;
using Mobile.ViewModels.Services.Navigation.BackStack;
using Mobile.ViewModels.Services.Navigation.Registry;

namespace Mobile.Droid.Infrastructure;

/// <summary>
/// The Android services that views, activities and other classes Android creates itself (and so
/// cannot have injected) reach statically. The composition root sets every property once the
/// container is built; until then they are null. Lives in the app assembly because several
/// services are the app's own classes. The members whose types need the main
/// activity or the chart canvas are in DroidInfrastructureServices.MainActivity.cs and
/// DroidInfrastructureServices.Paint.cs.
/// </summary>
public static partial class DroidInfrastructureServices
{
    public static IViewActionScheduler ViewActionScheduler { get; set; }

    public static IBindingBehaviorFactory BindingBehaviorFactory { get; set; }

    public static IForegroundUIThreadApplicationState ForegroundUIThreadApplicationState { get; set; }

    public static IActivityResultsService ActivityResultsService { get; set; }

    public static IDataContextBundleService DataContextBundleService { get; set; }

    public static IActiveTabViewModelRegistry ActiveTabViewModelRegistry { get; set; }

    public static IUIThreadBackStack UIThreadBackStack { get; set; }

    public static IBrowserService BrowserService { get; set; }

    public static ICurrentCultureUIThreadNotificationService CurrentCultureUIThreadNotificationService { get; set; }

    public static ILtrControlsGravityService LtrControlsGravityService { get; set; }

    public static IGestureCoordinator GestureCoordinator { get; set; }

    public static Android.Views.Choreographer Choreographer => Android.Views.Choreographer.Instance;

    public static IYTransformationCalculationService YTransformationCalculationService { get; set; }

    public static IPushReceiver PushReceiver { get; set; }

    public static IPushTokenRefreshEventSource PushTokenRefreshEventSource { get; set; }

    public static ISendFirebaseEventOnUrlChangedMainThreadService SendFirebaseEventOnUrlChangedMainThreadService { get; set; }

    public static IUIThreadNavigationEvents UIThreadNavigationEvents { get; set; }

    public static IBackStackSynchronizationServiceFactory BackStackSynchronizationServiceFactory { get; set; }

    public static IBackPressedUIThreadHandler BackPressedUIThreadHandler { get; set; }

    public static IDroidCachedCultureUIThreadService DroidCachedCultureUIThreadService { get; set; }

    public static IClearBundleIfNeededService ClearBundleIfNeededService { get; set; }

    public static Mobile.ViewModels.Apps.TradeApp.History.DealDetails.Cards.Closing.Services.IClosingDealChartBarWidthCalculator ClosingDealChartBarWidthCalculator { get; set; }

    public static Mobile.Droid.Infrastructure.Services.File.ITemporarySharedFilesService TemporarySharedFilesService { get; set; }

    public static Mobile.ViewModels.Services.IShareFileService ShareFileService { get; set; }

    public static Mobile.Droid.miriNex.Infrastructure.ActivityLifecycle.IActivitiesLifecycleUIThreadEventsSource ActivitiesLifecycleUIThreadEventsSource { get; set; }

    /// <summary>
    /// The exported receivers of Branch session parameters and errors; empty until the container fills them.
    /// </summary>
    public static System.Collections.Generic.IEnumerable<Mobile.Infrastructure.Conversion.IBranchParametersListener> BranchParametersListeners { get; set; } = [];

    public static System.Collections.Generic.IEnumerable<Mobile.Infrastructure.Conversion.IBranchErrorListener> BranchErrorListeners { get; set; } = [];

    /// <summary>
    /// Makes the tap-and-hold behavior of a button (the view and the delay between repeated
    /// triggers while it is held). Needs no container, so it is set here.
    /// </summary>
    public static System.Func<Android.Views.View, System.TimeSpan, Mobile.Droid.miriNex.Views.Controls.TapAndHoldTriggerBehavior> TapAndHoldTriggerBehaviorFactory { get; set; }
        = (view, delayBetweenTriggers) => new Mobile.Droid.miriNex.Views.Controls.TapAndHoldTriggerBehavior(view, delayBetweenTriggers);
}
