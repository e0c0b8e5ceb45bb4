/*
 * Hosts the app's main screen: it inflates one layout, wires the toolbar, app bar, drawer, balance
 * line, floating action button and bottom menu, and binds them to an IDroidMainPageViewModel
 * through a BindingDescriptionSet applied once in OnCreate. On a fresh creation it blocks drawing
 * through a pre-draw listener until MainActivityDrawingStateService allows it. It then resolves a
 * launch URI from a Firebase dynamic link or the intent and hands it to ApplicationStartupHandler.
 * Branch launch URLs and new intents are handed over the same way. Several setup steps await
 * AppServicesInitializedTaskProvider.InitializedTask and so finish after OnCreate returns.
 * Lifecycle callbacks toggle fragment-transaction availability, pair event subscriptions and chain
 * startup performance measurements from OnCreate to OnResume.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Extensions;
using Android.OS;
using Android.Runtime;
using Android.Transitions;
using Android.Views;
using Android.Widget;

using AndroidX.Core.View;
using AndroidX.DrawerLayout.Widget;

using Core.Binding.BindingContext;
using Core.Binding.Bindings;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Application.Instrumentation.Performance;
using Core.Tools.Cancellation;

using Firebase.DynamicLinks;

using Google.Android.Material.AppBar;
using Google.Android.Material.FloatingActionButton;

using Microsoft.Maui.ApplicationModel;

using Mobile.Domain.Analytic.Events;
using Mobile.Domain.Services.App;

using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Infrastructure.Analytic.BranchIO;
using Mobile.Droid.miriNex.Infrastructure.GooglePlayServices;
using Mobile.Droid.miriNex.Infrastructure.UIEvents;
using Mobile.Droid.miriNex.Infrastructure.WebViewsInfrastructure;
using Mobile.Droid.miriNex.Navigation;
using Mobile.Droid.miriNex.Services;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.Droid.miriNex.Views.Extensions;
using Mobile.Droid.miriNex.Views.Main.BalanceLine;
using Mobile.Droid.miriNex.Views.Main.BottomMenu;
using Mobile.Droid.miriNex.Views.Notifications;

using Mobile.Droid.Infrastructure;
using Mobile.Droid.Infrastructure.Analytic;
using Mobile.Droid.Infrastructure.Application.Lifecycle;
using Mobile.Droid.Infrastructure.Views;

using Mobile.Droid.ViewModels.Main;
using Mobile.Droid.ViewModels.Main.Progress;
using Mobile.Droid.ViewModels.Main.ScreenOrientation;
using Mobile.Droid.ViewModels.Navigation.BackStack;

using Mobile.Infrastructure;
using Mobile.Infrastructure.Analytic;
using Mobile.Infrastructure.Analytic.Branch;

using Mobile.ViewModels.Controls.ActionBar;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Services.Navigation.BackStack;

using System;
using System.Threading.Tasks;

using static Core.Tools.Application.Instrumentation.Log.LoggerFactory;
using static Core.Tools.Application.Instrumentation.Log.TimeLog;
using static Core.Tools.Application.Instrumentation.Performance.StartupPerformanceService;
using static Core.Tools.Application.Instrumentation.TestTools;
using static Core.Tools.Extensions.ResolverExtensions;
using static Core.Tools.InfrastructureServices;
using static Mobile.Droid.miriNex.Infrastructure.Analytic.BranchIO.DroidBranchService;
using static Mobile.Droid.miriNex.Views.Extensions.ViewExtensions;
using static Mobile.Droid.Infrastructure.DroidInfrastructureServices;
using static Mobile.Infrastructure.CommonInfrastructureServices;
using static Mobile.ViewModels.Extensions.ActionBarStateExtensions;

using ScreenOrientation = Mobile.Droid.ViewModels.Main.ScreenOrientation.ScreenOrientation;

namespace Mobile.Droid.miriNex.Views.Main;

/// <summary>
/// The explicit Name fixes the Java class name that Android sees for this activity, instead of the
/// generated one the binding tools would otherwise use.
/// </summary>
[Activity(Name = "mobile.droid.ctrader.views.main.MainActivity")]
public class MainActivity : BindableActivity, IMainActivity, ViewTreeObserver.IOnPreDrawListener
{
    /// <summary>
    /// The app bar's vertical offset goes negative as it collapses. Below -10 (for example -11) the
    /// floating action button shrinks; at -10 or above it extends.
    /// </summary>
    private const int FloatingActionButtonShrinkOffset = -10;
    /// <summary>
    /// Static, so the notification permission prompt is requested at most once per process, even
    /// when the activity is recreated.
    /// </summary>
    private static bool _isNotificationPermissionsRequested;

    /// <summary>
    /// Handed to the back stack synchronization service. IsEnabled is true from OnResumeFragments
    /// until OnSaveInstanceState or OnStop, the window in which fragment transactions can be
    /// committed without state loss.
    /// </summary>
    private readonly IFragmentTransactionAvailabilityService _fragmentTransactionAvailabilityService = new FragmentTransactionAvailabilityService();

    /// <summary>
    /// Null until InitializeFragmentManagerAdapter finishes waiting for app services; disposed in
    /// OnDestroy.
    /// </summary>
    private IBackStackSynchronizationService _backStackSynchronizationService;

    private global::AndroidX.AppCompat.App.ActionBarDrawerToggle _actionBarDrawerToggle;
    private bool _actionBarIsScrollable;
    private bool _actionBarIsVisible;

    private bool _algoIsRequested;
    private AppBarLayout _appBar;

    private BalanceLineView _balanceLineView;
    private IBranchLaunchUrlListener _branchLaunchUrlListener;

    /// <summary>
    /// Replaces the toggle's default arrow; its ShowRedDot is bound to MenuViewModel.ShowRedCircle
    /// in Bind.
    /// </summary>
    private DrawerArrowDrawableWithRedDot _drawerArrowDrawableWithRedDot;

    private DrawerLayout _drawerLayout;
    /// <summary>
    /// Mirrors ShowMainMenuButton. It decides the drawer lock mode and what the toolbar Home button
    /// does.
    /// </summary>
    private bool _hasDrawer;
    private ILogger _logger;
    private MenuNavigationView _navigationView;
    private ScreenOrientation _orientation;
    /// <summary>
    /// Disposing ends the measured interval; created at the end of OnCreate and disposed at the
    /// start of OnStart.
    /// </summary>
    private IDisposable _performanceMeasureTimeSpentBetweenOnCreateAndOnStart;
    /// <summary>
    /// Created at the end of OnStart and disposed at the start of OnResume, so it times the gap
    /// between the two callbacks.
    /// </summary>
    private IDisposable _performanceMeasureTimeSpentBetweenOnStartAndOnResume;
    private View _rootContentView;
    private bool _showMainMenuButton;
    /// <summary>
    /// Its public token is passed to scheduled menu inflation. OnDestroy cancels it so that work
    /// scheduled for this instance is dropped.
    /// </summary>
    private IPrivateCancellationToken _startupCancellationTokenSource;
    private global::AndroidX.AppCompat.Widget.Toolbar _toolbar;

    public MainActivity() => Logger.Info("ctor MainActivity()");

    /// <summary>
    /// Used when the runtime has to wrap an already existing Java instance of this activity.
    /// </summary>
    protected MainActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) => Logger.Info("ctor MainActivity(IntPtr javaReference, JniHandleOwnership transfer");

    /// <summary>
    /// Created lazily; the hash code in the logger name separates log lines of different activity
    /// instances, such as before and after a recreation.
    /// </summary>
    private ILogger Logger => _logger ??= GetClassLogger($"{nameof(MainActivity)}#{GetHashCode()}");

    /// <summary>
    /// While true, DispatchTouchEvent swallows every Move event.
    /// </summary>
    public bool IsScrollLocked { get; set; }

    /// <summary>
    /// Driven by DrawerViewModel.ShowMainMenu through Bind; every set reapplies the drawer setup,
    /// even with an unchanged value.
    /// </summary>
    public bool ShowMainMenuButton
    {
        get => _showMainMenuButton;
        set
        {
            _showMainMenuButton = value;
            SetupDrawer(value);
        }
    }

    /// <summary>
    /// Set from ScreenOrientationViewModel; the value is converted with ToAndroidOrientation and
    /// requested immediately.
    /// </summary>
    public ScreenOrientation Orientation
    {
        get => _orientation;
        set
        {
            _orientation = value;
            TryToSetAllowedRequestedOrientation(value.ToAndroidOrientation());
        }
    }

    /// <summary>
    /// Expands or collapses the app bar without animation and sets the toolbar's visibility. The
    /// null checks cover sets made before SetupActionBar has found the views.
    /// </summary>
    public bool ActionBarIsVisible
    {
        get => _actionBarIsVisible;
        set
        {
            _actionBarIsVisible = value;
            _appBar?.SetExpanded(value, false);
            if (_toolbar is not null)
            {
                _toolbar.Visibility = value.ToViewState();
            }
        }
    }

    /// <summary>
    /// Scroll plus EnterAlways lets the toolbar scroll away with content and reappear on any upward
    /// scroll; NoScroll pins it. Nothing is applied while the toolbar or its layout parameters are
    /// missing, though the flag is still stored.
    /// </summary>
    public bool ActionBarIsScrollable
    {
        get => _actionBarIsScrollable;
        set
        {
            _actionBarIsScrollable = value;
            if (_toolbar?.LayoutParameters == null)
            {
                return;
            }

            ((AppBarLayout.LayoutParams)_toolbar.LayoutParameters).ScrollFlags = value
                ? AppBarLayout.LayoutParams.ScrollFlagScroll | AppBarLayout.LayoutParams.ScrollFlagEnterAlways
                : AppBarLayout.LayoutParams.ScrollFlagNoScroll;
        }
    }

    /// <summary>
    /// Returning false cancels the current frame. Trace: a pass with no ViewModel skips the frame.
    /// The first pass with a ViewModel sets IsDrawEnabled and still skips. The next pass draws and
    /// removes this listener. If the ViewModel never arrives and nothing else sets the flag, frames
    /// keep being skipped.
    /// </summary>
    public bool OnPreDraw()
    {
        if (MainActivityDrawingStateService.IsDrawEnabled)
        {
            Logger.Info("CTXM-10279. Allow Draw");

            // Removing the listener once drawing is allowed keeps later frames from running this
            // check.
            RootContentView?.ViewTreeObserver?.RemoveOnPreDrawListener(this);
            if (AreEnabled)
            {
                Logger.Info("Performance | Main Activity Drawing Enabled");
            }

            return true;
        }

        if (ViewModel is not null)
        {
            Logger.Info("CTXM-10279. Set IsDrawEnabled");
            MainActivityDrawingStateService.IsDrawEnabled = true;
        }

        Logger.Info("CTXM-10279. Skip Draw");

        return false;
    }

    /// <summary>
    /// Stores the flag before updating the lock mode, because UpdateDrawerLockMode reads
    /// _hasDrawer.
    /// </summary>
    private void SetupDrawer(bool hasDrawer)
    {
        Logger.Info($"{nameof(SetupDrawer)} {hasDrawer}");
        if (_actionBarDrawerToggle != null)
        {
            _actionBarDrawerToggle.DrawerIndicatorEnabled = hasDrawer;
        }

        _hasDrawer = hasDrawer;
        UpdateDrawerLockMode();
    }

    /// <summary>
    /// Assigns RequestedOrientation unconditionally; the log records the value it replaces.
    /// </summary>
    private void TryToSetAllowedRequestedOrientation(global::Android.Content.PM.ScreenOrientation screenOrientation)
    {
        Logger.Info($"CTXM-10279. Try to set orientation {screenOrientation}, Current orientation = {RequestedOrientation}");

        RequestedOrientation = screenOrientation;
    }

    /// <summary>
    /// Fragment state has been restored at this point, so fragment transactions are allowed again.
    /// </summary>
    protected override void OnResumeFragments()
    {
        Logger.Info(nameof(OnResumeFragments));
        base.OnResumeFragments();
        _fragmentTransactionAvailabilityService.IsEnabled = true;
    }

    /// <summary>
    /// Order matters here. The theme is set before base.OnCreate and inflation, the bundle is
    /// cleared before base.OnCreate restores from it, and Initialize needs the views created by
    /// SetContentView.
    /// </summary>
    protected override void OnCreate(Bundle? savedInstanceState)
    {
        Logger.Info("Performance | MainActivity OnCreate started");

        // Branch initialization runs before anything else, including the early-finish path below.
        if (DroidBranchService.IsEnabled)
        {
            DroidBranchService.InitializeIfNeeded(this);
        }

        // Created before the early return, so each OnCreate leaves a token for OnDestroy to
        // cancel.
        _startupCancellationTokenSource = new PrivateCancellationToken();

        // When this activity is not the root of its task, it still calls base.OnCreate, which
        // Android requires before finishing. It then finishes and re-sends its own Intent.
        if (ShouldFinishThisActivityBecauseItStartedWrongWayFromAnotherApp())
        {
            SetCTraderAppThemeIfNeeded();
            base.OnCreate(savedInstanceState.NullifyIfEmpty());
            Finish();
            StartActivity(Intent);
            return;
        }

        using (StartupPerformanceService.Instance.Measure("MainActivity.OnCreate"))
        {
            this.InitLayoutDirection();
            SetCTraderAppThemeIfNeeded();

            // POST_NOTIFICATIONS is a runtime permission from API 33 (Tiramisu). The answer
            // arrives in OnRequestPermissionsResult with request code 0.
            if (_isNotificationPermissionsRequested is false && Build.VERSION.SdkInt >= BuildVersionCodes.Tiramisu && this.CheckSelfPermission(Android.Manifest.Permission.PostNotifications) != Permission.Granted)
            {
                _isNotificationPermissionsRequested = true;
                RequestPermissions([Android.Manifest.Permission.PostNotifications], 0);
            }

            // A null bundle means a fresh creation rather than a restore, so only then is drawing
            // held back and the startup URI resolved.
            if (IsActivityCreatedForTheFirstTime(savedInstanceState))
            {
                MainActivityDrawingStateService.IsDrawEnabled = false;
                RootContentView?.ViewTreeObserver?.AddOnPreDrawListener(this);
                TryToStartApplicationOnFirstActivityLaunch();
            }

            // Runs before base.OnCreate, so any clearing affects what the base class restores.
            TryToClearBundle(savedInstanceState);

            Logger.Info("base.OnCreate");
            using (StartupPerformanceService.Instance.Measure("base.OnCreate"))
            {
                base.OnCreate(savedInstanceState.NullifyIfEmpty());
            }

            using (StartupPerformanceService.Instance.Measure("Inflate main_activity"))
            {
                // With a null root, attachToRoot has no effect and the inflated layout root is
                // returned. It is kept for the keyboard observer and for touch hit-testing.
                _rootContentView = LayoutInflater.From(this)?.Inflate(Resource.Layout.main_activity, null, true);
            }

            using (StartupPerformanceService.Instance.Measure("SetContentView"))
            {
                SetContentView(_rootContentView);
            }

            using (StartupPerformanceService.Instance.Measure("Initialize"))
            {
                Initialize();
            }

            using (StartupPerformanceService.Instance.Measure("UpdateLayoutSettings"))
            {
                UpdateLayoutSettings();
            }

            // Both calls are async void: each returns at its first await, and the rest runs after
            // app services are initialized.
            SetupKeyboardEventsSource();
            SetupBranchLaunchUrlListener();
        }

        // Initializes the MAUI application model for this activity; its permission callbacks are
        // forwarded in OnRequestPermissionsResult.
        Microsoft.Maui.ApplicationModel.Platform.Init(this, savedInstanceState);

        // An interval event closed in OnStart.
        _performanceMeasureTimeSpentBetweenOnCreateAndOnStart = StartupPerformanceService.Instance.Measure(
            "MainActivity. Time spent between OnCreate and OnStart", PerformanceEventLevel.Normal, PerformanceEventKind.Interval);
    }

    /// <summary>
    /// The null check stops a second subscription on the same instance. After subscribing, the
    /// handler is called once so that a URL already held by the listener is handled.
    /// </summary>
    private async void SetupBranchLaunchUrlListener()
    {
        if (IsEnabled && _branchLaunchUrlListener is null)
        {
            await AppServicesInitializedTaskProvider.InitializedTask;

            _branchLaunchUrlListener = CommonInfrastructureServices.BranchLaunchUrlListener;
            _branchLaunchUrlListener.Invalidated += OnBranchBranchLaunchUrlListenerInvalidated;

            OnBranchBranchLaunchUrlListenerInvalidated();
        }
    }

    /// <summary>
    /// A null or empty value is only logged; any other value starts the application with no push
    /// event.
    /// </summary>
    private void OnBranchBranchLaunchUrlListenerInvalidated()
    {
        string branchLaunchUrl = _branchLaunchUrlListener?.Value;

        Logger.Info("IBranchLaunchUrlListener Dynamic link received, link = " + branchLaunchUrl);

        if (!string.IsNullOrEmpty(branchLaunchUrl))
        {
            TryToStartApplicationWithUri(branchLaunchUrl, null);
        }
    }

    private void SetCTraderAppThemeIfNeeded()
    {
        // Below API 31 the AppTheme_Performance style replaces the manifest theme; from 31 up the
        // manifest theme stays.
        if ((int)Build.VERSION.SdkInt < 31)
        {
            SetTheme(Resource.Style.AppTheme_Performance);
        }
    }

    private bool ShouldFinishThisActivityBecauseItStartedWrongWayFromAnotherApp() => IsTaskRoot is false;

    /// <summary>
    /// async void, called only on a fresh creation. A Firebase dynamic link wins over the URI taken
    /// from the intent. Unlike OnNewIntent, no opened-by-push analytics event is tracked here.
    /// </summary>
    private async void TryToStartApplicationOnFirstActivityLaunch()
    {
        InitializeCrossPlatformDisplayMetrics();

        Intent intent = Intent;

        string launchUri = await TryToGetFirebaseDynamicLink(intent) ?? GetLaunchUri(intent);

        Logger.Info("CTXM-10279. First Activity launch - start application with uri " + launchUri);

        // A push is recognized by the notificationId extra. event_type names it, with "NO_TYPE"
        // when that extra is missing; otherwise pushEvent stays null.
        string pushEvent = intent?.HasExtra("notificationId") == true
            ? intent?.GetStringExtra("event_type") ?? "NO_TYPE"
            : null;

        TryToStartApplicationWithUri(launchUri, pushEvent);
    }

    /// <summary>
    /// The display's diagonal is computed in inches. Example: 1080 px at 400 dpi is 2.7 in wide and
    /// 2340 px at 400 dpi is 5.85 in tall, so the diagonal is sqrt(7.29 + 34.2225), about 6.44 in.
    /// Xdpi and Ydpi are floats, so the division is not an integer division.
    /// </summary>
    private void InitializeCrossPlatformDisplayMetrics()
    {
        float widthInInches = Application.ApplicationContext.Resources.DisplayMetrics.WidthPixels / Application.ApplicationContext.Resources.DisplayMetrics.Xdpi;
        float heightInInches = Application.ApplicationContext.Resources.DisplayMetrics.HeightPixels / Application.ApplicationContext.Resources.DisplayMetrics.Ydpi;

        DeviceInfoService.InitializeStatic(Math.Sqrt(widthInInches * widthInInches + heightInInches * heightInInches));
    }

    private static void TryToClearBundle(Bundle? savedInstanceState) => ClearBundleIfNeededService.ClearIfNeeded(savedInstanceState);

    private static bool IsActivityCreatedForTheFirstTime(Bundle? savedInstanceState) => savedInstanceState is null;

    /// <summary>
    /// Without a drawer it is locked closed, so a swipe cannot open it either.
    /// </summary>
    private void UpdateDrawerLockMode() => _drawerLayout?.SetDrawerLockMode(_hasDrawer ? DrawerLayout.LockModeUnlocked : DrawerLayout.LockModeLockedClosed);

    /// <summary>
    /// Undoes the subscriptions made in OnCreate and SetupActionBar, cancels pending startup work
    /// and releases the back stack service before base.OnDestroy.
    /// </summary>
    protected override void OnDestroy()
    {
        Logger.Info("OnDestroy");

        if (_appBar != null)
        {
            _appBar.OffsetChanged -= OnAppBarOffsetChanged;
        }

        _startupCancellationTokenSource?.Cancel();
        _startupCancellationTokenSource = null;

        if (_branchLaunchUrlListener is not null)
        {
            _branchLaunchUrlListener.Invalidated -= OnBranchBranchLaunchUrlListenerInvalidated;
        }

        _backStackSynchronizationService?.Dispose();

        // Tells the provider that this instance is gone; OnStart and OnResume register it.
        UIThreadMainActivityProvider.OnActivityDestroyed(this);

        RootContentView?.ViewTreeObserver?.RemoveOnPreDrawListener(this);

        base.OnDestroy();
    }

    /// <summary>
    /// Waits for app services before handing the inflated root to the keyboard events source.
    /// </summary>
    private async void SetupKeyboardEventsSource()
    {
        await AppServicesInitializedTaskProvider.InitializedTask;

        DroidKeyboardUIThreadEventsSource.SetViewToObserve(_rootContentView);
    }

    /// <summary>
    /// SetupActionBar runs first because the drawer toggle uses SupportActionBar's themed context.
    /// Bind runs last because it binds to views stored by the earlier steps: balance line,
    /// navigation view, drawer arrow and drawer layout.
    /// </summary>
    private void Initialize()
    {
        using (StartupPerformanceService.Instance.Measure("SetupActionBar"))
        {
            SetupActionBar();
        }

        using (StartupPerformanceService.Instance.Measure("SetupDrawer"))
        {
            SetupDrawerOnActivityCreate();
        }

        using (StartupPerformanceService.Instance.Measure("SetupBalanceLine"))
        {
            SetupBalanceLine();
        }

        InitializeFragmentManagerAdapter();

        using (StartupPerformanceService.Instance.Measure("Bind"))
        {
            Bind();
        }
    }

    /// <summary>
    /// The wait for app services happens inside the using block, so the measurement includes that
    /// wait. The method is async void and returns to Initialize before the service exists.
    /// </summary>
    private async void InitializeFragmentManagerAdapter()
    {
        using (StartupPerformanceService.Instance.Measure("Create BackStackSynchronizationService"))
        {
            await AppServicesInitializedTaskProvider.InitializedTask;

            FragmentManagerAdapter fragmentManagerAdapter = new(SupportFragmentManager, DroidInfrastructureServices.UIThreadNavigationEvents);

            MainActivityFragmentActivator mainActivityFragmentActivator = new(this, DroidInfrastructureServices.DataContextBundleService);

            _backStackSynchronizationService = DroidInfrastructureServices.BackStackSynchronizationServiceFactory.Create(mainActivityFragmentActivator, fragmentManagerAdapter, _fragmentTransactionAvailabilityService);
        }
    }

    /// <summary>
    /// Disabled before the base saves state, since committing fragment transactions after that
    /// throws. The length of the bundle's string form is logged as a rough size.
    /// </summary>
    protected override void OnSaveInstanceState(Bundle outState)
    {
        Logger.Info(nameof(OnSaveInstanceState));
        _fragmentTransactionAvailabilityService.IsEnabled = false;
        base.OnSaveInstanceState(outState);

        Logger.Info($"Bundle length: {outState?.ToString().Length}");
    }

    private void SetupBalanceLine() => _balanceLineView = FindViewById<BalanceLineView>(Resource.Id.balanceCircleView);

    /// <summary>
    /// Home-as-up shows the Home button that OnOptionsItemSelected handles. The bar starts hidden
    /// and pinned until the bound ActionBarState arrives.
    /// </summary>
    private void SetupActionBar()
    {
        _toolbar = FindViewById<global::AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
        SetSupportActionBar(_toolbar);

        SupportActionBar?.SetDisplayShowTitleEnabled(false);
        SupportActionBar?.SetDisplayHomeAsUpEnabled(true);

        _appBar = FindViewById<AppBarLayout>(Resource.Id.appBar);
        _appBar.OffsetChanged += OnAppBarOffsetChanged;

        ActionBarIsScrollable = false;
        ActionBarIsVisible = false;
    }

    private void OnAppBarOffsetChanged(object sender, AppBarLayout.OffsetChangedEventArgs e)
    {
        if (e.VerticalOffset < FloatingActionButtonShrinkOffset)
        {
            FloatingActionButton?.Shrink();
        }
        else
        {
            FloatingActionButton?.Extend();
        }
    }

    /// <summary>
    /// The toggle gets 0 for both accessibility string resources. Its arrow is swapped for the
    /// red-dot drawable, created with the action bar's themed context when there is one. SyncState
    /// matches the indicator to the drawer's current open state.
    /// </summary>
    private void SetupDrawerOnActivityCreate()
    {
        _drawerLayout = FindViewById<DrawerLayout>(Resource.Id.drawerLayout);
        _actionBarDrawerToggle = new global::AndroidX.AppCompat.App.ActionBarDrawerToggle(this, _drawerLayout, 0, 0);
        _drawerArrowDrawableWithRedDot = new DrawerArrowDrawableWithRedDot(SupportActionBar?.ThemedContext ?? this, _drawerLayout);
        _actionBarDrawerToggle.DrawerArrowDrawable = _drawerArrowDrawableWithRedDot;
        _drawerLayout?.AddDrawerListener(_actionBarDrawerToggle);
        _actionBarDrawerToggle.SyncState();

        _navigationView = FindViewById<MenuNavigationView>(Resource.Id.rightDrawerNav);

        HideMainMenuIfNeeded();
    }

    /// <summary>
    /// After services are ready, a menu still marked open is closed when this activity has no
    /// drawer.
    /// </summary>
    private async void HideMainMenuIfNeeded()
    {
        await AppServicesInitializedTaskProvider.InitializedTask;

        var mainMenuVisibilityService = CommonInfrastructureServices.MainMenuVisibilityService;
        if (_hasDrawer is false && mainMenuVisibilityService.IsOpened)
        {
            mainMenuVisibilityService.IsOpened = false;
        }
    }

    /// <summary>
    /// Nothing is bound until Apply runs at the end. Menu inflation is triggered by two bindings,
    /// when the menu opens or when the first spot quote arrives, whichever comes first.
    /// </summary>
    private void Bind()
    {
        var bindingSet = new BindingDescriptionSet<MainActivity, IDroidMainPageViewModel>(this);

        NotificationPanelView notificationView = FindViewById<NotificationPanelView>(Resource.Id.NotificationPanelView);
        ActionBarView actionBarView = FindViewById<ActionBarView>(Resource.Id.actionBarView);
        ProgressCircle fullscreenCircleProgress = FindViewById<ProgressCircle>(Resource.Id.fullscreenProgressCircle);

        bindingSet
            .BindDataContext(fullscreenCircleProgress, vm => vm.FullScreenProgressViewModel)
            .BindDataContext(notificationView, vm => vm.NotificationPanelViewModel)
            .BindDataContext(_balanceLineView, vm => vm.BalanceLineViewModel)
            .BindVisibility(_balanceLineView, vm => vm.BalanceLineViewModel.IsVisible)
            .BindDataContext(actionBarView, model => model.ActionBarViewModel)

            .BindProperty(_navigationView, v => v.DataContext, vm => vm.MenuViewModel, BindingMode.OneWayToSource)

            .BindProperty(_drawerArrowDrawableWithRedDot, v => v.ShowRedDot, vm => vm.MenuViewModel.ShowRedCircle, BindingMode.OneWayToSource)

            .BindDrawerLayoutVisibility(_drawerLayout, model => model.MenuViewModel.IsOpened)

            .BindVisibility(FloatingActionButton, vm => vm.GlobalActionButtonWrapperViewModel.ActionButtonViewModel.IsVisible, ViewStates.Gone)

            .BindClickAndEnability(FloatingActionButton, vm => vm.GlobalActionButtonWrapperViewModel.Command)

            .BindIconResource(FloatingActionButton, vm => vm.GlobalActionButtonWrapperViewModel.ActionButtonViewModel.ButtonType, FloatingButtonTypeToImageConverter.Instance)

            .BindText(FloatingActionButton, vm => vm.GlobalActionButtonWrapperViewModel.Caption, BindingMode.OneWay)

            .BindVisibility(BottomMenuView, vm => vm.BottomMenuViewModel.IsVisible, ViewStates.Gone)

            .BindDataContext(BottomMenuView, vm => vm.BottomMenuViewModel)

            .BindVisibility(BottomNavigationShadowView, vm => vm.BottomMenuViewModel.IsVisible, ViewStates.Gone)

            .BindDataContext(NavigationProgressCircle, vm => vm.NavigationProgressViewModel)

            .BindOneWay(this, (v, value) => v.ShowMainMenuButton = value, vm => vm.DrawerViewModel.ShowMainMenu)

            .BindOneWay(this, (v, value) => v.Orientation = value, vm => vm.ScreenOrientationViewModel.ScreenOrientation)

            .BindOneWay(this, (v, state) =>
            {
                // The two flags are independent. For example, Show without Scrollable gives a
                // visible toolbar that stays pinned.
                v.ActionBarIsScrollable = state.HasBitFlag(ActionBarState.Scrollable);
                v.ActionBarIsVisible = state.HasBitFlag(ActionBarState.Show);
            }, vm => vm.ActionBarViewModel.State)

            .BindOneWay(this, (activity, isOpen) => activity.ScheduleInflateMainMenuOnDemandIfNeeded(isOpen), vm => vm.MenuViewModel.IsOpened)

            .BindOneWay(this, (activity, quoteReceived) => activity.ScheduleInflateMainMenuOnDemandIfNeeded(quoteReceived), vm => vm.IsFirstSpotQuoteReceived)

            .BindOneWay(this, (activity, algoUrl) => activity.RequestAlgoAppIfNeeded(algoUrl), vm => vm.AlgoAppBaseUrl)

            .Apply();
    }

    /// <summary>
    /// Skips a false value and a menu that is already inflated. Otherwise inflation runs or is
    /// scheduled with Immediate priority, and it is dropped if the startup token is cancelled in
    /// OnDestroy.
    /// </summary>
    private void ScheduleInflateMainMenuOnDemandIfNeeded(bool needToInflate)
    {
        if (needToInflate && _navigationView.IsLayoutInflated is false)
        {
            DroidInfrastructureServices.ViewActionScheduler.InvokeOrSchedule(() => _navigationView?.InflateOnDemand(), nameof(MenuNavigationView) + "." + nameof(MenuNavigationView.InflateOnDemand),
                InflatePriority.Immediate, _startupCancellationTokenSource.PublicToken);
        }
    }

    /// <summary>
    /// Runs in OnCreate and on every back stack change, so each screen starts with an expanded app
    /// bar and an empty toolbar menu.
    /// </summary>
    private void UpdateLayoutSettings()
    {
        _appBar?.SetExpanded(true, true);
        _toolbar?.Menu?.Clear();
    }

    /// <summary>
    /// The back stack and drawer subscriptions made here are removed in OnStop, so they are live
    /// only while the activity is started.
    /// </summary>
    protected override void OnStart()
    {
        Logger.Info(nameof(OnStart));
        UIThreadMainActivityProvider.SetActivity(this);

        _performanceMeasureTimeSpentBetweenOnCreateAndOnStart?.Dispose();

        using (StartupPerformanceService.Instance.Measure("MainActivity.OnStart"))
        {
            SupportFragmentManager.BackStackChanged += BackStackChanged;

            if (_drawerLayout != null)
            {
                _drawerLayout.DrawerOpened += OnDrawerOpened;
            }

            using (StartupPerformanceService.Instance.Measure("base.OnStart"))
            {
                base.OnStart();
            }
        }

        _performanceMeasureTimeSpentBetweenOnStartAndOnResume = StartupPerformanceService.Instance.Measure(
            "MainActivity. Time spent between OnStart and OnResume");
    }

    /// <summary>
    /// Only the Home button is handled here. Without a drawer it acts as a non-hardware back press;
    /// with a drawer it opens the start drawer. Other items go to the base class.
    /// </summary>
    public override bool OnOptionsItemSelected(IMenuItem item)
    {
        using (Start(this))
        {
            if (item.ItemId != Android.Resource.Id.Home)
            {
                return base.OnOptionsItemSelected(item);
            }

            if (_hasDrawer is false)
            {
                OnBackPressed(false);
            }
            else
            {
                _drawerLayout?.OpenDrawer(GravityCompat.Start);
            }

            return true;
        }
    }

    /// <summary>
    /// Re-registers this instance, ends the OnStart-to-OnResume interval and stops the window-shown
    /// measurement after the base resume.
    /// </summary>
    protected override void OnResume()
    {
        Logger.Info("OnResume started");
        UIThreadMainActivityProvider.SetActivity(this);

        _performanceMeasureTimeSpentBetweenOnStartAndOnResume?.Dispose();

        using (StartupPerformanceService.Instance.Measure("MainActivity.OnResume -> base.OnResume"))
        {
            base.OnResume();
        }

        StartupPerformanceService.Instance.StopWindowShown();

        Logger.Info("Performance | MainActivity OnResume finished");
    }

    /// <summary>
    /// This overload is called only for activities that persist across reboots. It clears the
    /// window's exit transition before delegating.
    /// </summary>
    public override void OnCreate(Bundle? savedInstanceState, PersistableBundle? persistentState)
    {
        if (Window != null)
        {
            Window.ExitTransition = null;
        }

        Logger.Info($"{nameof(OnCreate)}(Bundle {savedInstanceState}, PersistableBundle {persistentState})");
        base.OnCreate(savedInstanceState, persistentState);
    }

    /// <summary>
    /// Intent is reassigned on both paths because Android does not update it for a new intent by
    /// itself. A Branch intent skips the launch-URI handling below.
    /// </summary>
    protected override void OnNewIntent(Intent intent)
    {
        // Handle Branch.io intent
        if (IsEnabled && intent?.GetBooleanExtra("branch_intent", false) is true)
        {
            Logger.Info("Branch intent received");
            Intent = intent;
            base.OnNewIntent(intent);

            return;
        }

        using (StartupPerformanceService.Instance.Measure("MainActivity: OnNewIntent(Intent intent)"))
        {
            string launchUri = GetLaunchUri(intent);

            Logger.Info("CTXM-10279. OnNewIntent. Try to start application with launchUri = " + launchUri);

            string pushEvent = intent?.HasExtra("notificationId") == true
                ? intent?.GetStringExtra("event_type") ?? "NO_TYPE"
                : null;

            TryToStartApplicationWithUri(launchUri, pushEvent);

            Logger.Info("CTXM-10279. After launch");

            // Analytics wait for app services and run on the main thread; only intents carrying
            // notificationId get here.
            if (pushEvent is not null)
            {
                AppServicesInitializedTaskProvider.ExecuteInMainThreadWhenInitialized(() =>
                        CommonInfrastructureServices.AnalyticService.Track(new OpenedByPushAnalyticEvent(pushEvent)),
                    nameof(MainActivity) + "." + nameof(CommonInfrastructureServices.AnalyticService.Track));
            }

            Intent = intent;
            base.OnNewIntent(intent);
        }
    }

    /// <summary>
    /// A null URI is ignored, while an empty string is still passed on. Startup is deferred until
    /// app services are initialized and then runs on the main thread.
    /// </summary>
    private static void TryToStartApplicationWithUri(string? launchUri, string? pushEvent)
    {
        if (launchUri is null)
        {
            return;
        }

        AppServicesInitializedTaskProvider.ExecuteInMainThreadWhenInitialized(
            () => ApplicationStartupHandler.Start(launchUri, pushEvent), nameof(MainActivity) + "." + nameof(ApplicationStartupHandler.Start));
    }

    /// <summary>
    /// The URI from HandleIntent wins; the ACTION_SEND handling is the fallback.
    /// </summary>
    private static string? GetLaunchUri(Intent intent)
    {
        string launchUri = HandleIntentService.HandleIntent(intent).LaunchUri;

        return launchUri ?? HandleIntentService.HandleIntentActionSend(intent);
    }

    /// <summary>
    /// Returns null when Play Services are unavailable, when there is no pending link, or when the
    /// lookup throws ApiException, which is logged as a warning. Other exceptions reach the async
    /// void caller. A found link is translated and cached before it is returned.
    /// </summary>
    private async Task<string?> TryToGetFirebaseDynamicLink(Intent intent)
    {
        if (GooglePlayServicesAvailabilityStaticService.IsAvailable is false)
        {
            Logger.Info("Firebase dynamic link is not initialized because Google Play Services are not available.");

            return null;
        }

        try
        {
            if (await FirebaseDynamicLinks.Instance.GetDynamicLink(intent) is PendingDynamicLinkData pendingDynamicLink)
            {
                string deeplink = pendingDynamicLink.Link?.ToString();

                Logger.Info("Firebase dynamic link received. Deeplink = " + deeplink);

                deeplink = CommonInfrastructureServices.FirebaseDynamicLinkTranslator.Translate(deeplink);

                Logger.Info("Translated deeplink = " + deeplink);

                SaveDynamicLinkDeeplinkInCache(deeplink);

                return deeplink;
            }
        }
        catch (Android.Gms.Common.Apis.ApiException exception)
        {
            Logger.Warn(exception);
        }

        return null;
    }

    /// <summary>
    /// The cache write waits for app services and runs on the main thread.
    /// </summary>
    private static void SaveDynamicLinkDeeplinkInCache(string deepLink)
    {
        AppServicesInitializedTaskProvider.ExecuteInMainThreadWhenInitialized(() => CommonInfrastructureServices.FirebaseDynamicLinksSetter.SetLink(deepLink),
            nameof(MainActivity) + "." + nameof(SaveDynamicLinkDeeplinkInCache));
    }

    protected override void OnPause()
    {
        Logger.Info(nameof(OnPause));
        // The keyboard is hidden for whatever view has focus before the activity loses the
        // foreground.
        CurrentFocus.HideKeyboard();

        base.OnPause();
    }

    /// <summary>
    /// Disabled before base.OnStop; the event handlers are removed after it, mirroring OnStart.
    /// </summary>
    protected override void OnStop()
    {
        Logger.Info(nameof(OnStop));
        _fragmentTransactionAvailabilityService.IsEnabled = false;

        base.OnStop();

        SupportFragmentManager.BackStackChanged -= BackStackChanged;

        if (_drawerLayout != null)
        {
            _drawerLayout.DrawerOpened -= OnDrawerOpened;
        }
    }

    public override void OnBackPressed() => OnBackPressed(true);

    /// <summary>
    /// Back presses before app services are initialized are dropped. The flag tells the handler
    /// whether the press came from the system (true) or from the toolbar Home button (false).
    /// </summary>
    private static void OnBackPressed(bool hardwareBackPressed)
    {
        if (!AppServicesInitializedTaskProvider.IsInitialized)
        {
            return;
        }

        BackPressedUIThreadHandler.OnBackPressed(hardwareBackPressed);
    }

    private void BackStackChanged(object sender, EventArgs e) => UpdateLayoutSettings();

    /// <summary>
    /// Static handler: it tracks the "Menu" screen at once, while the menu-icon event is dispatched
    /// to the main thread.
    /// </summary>
    private static void OnDrawerOpened(object sender, DrawerLayout.DrawerOpenedEventArgs args)
    {
        ScreenAnalyticStaticService.TrackScreen("Menu");

        MainThreadDispatcher.ExecuteAsync(() => CommonInfrastructureServices.AnalyticService.Track(new BurgerMenuIconEvent()), "Main menu button analytics");
    }

    /// <summary>
    /// The base runs first, then the result is forwarded to ActivityResultsService.
    /// </summary>
    protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
    {
        base.OnActivityResult(requestCode, resultCode, data);
        ActivityResultsService.OnActivityResult(requestCode, resultCode, data);
    }

    /// <summary>
    /// MAUI gets the permission results before the base class.
    /// </summary>
    public override void
        OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
    {
        Microsoft.Maui.ApplicationModel.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
    }

    /// <summary>
    /// While scroll is locked, a Move returns true, which marks it consumed, so no child sees a
    /// drag; Down and Up still pass. Exceptions are logged and rethrown unchanged.
    /// </summary>
    public override bool DispatchTouchEvent(MotionEvent motionEvent)
    {
        try
        {
            if (motionEvent != null)
            {
                if (IsScrollLocked && motionEvent.Action == MotionEventActions.Move)
                {
                    return true;
                }

                HideKeyboardOnTapOutsideOfFocusedControl(motionEvent);
            }

            return base.DispatchTouchEvent(motionEvent);
        }
        catch (Exception)
        {
            Logger.Info("Exception in DispatchTouchEvent");

            throw;
        }
    }

    protected override void OnRestart()
    {
        Logger.Info(nameof(OnRestart));
        base.OnRestart();
    }

    /// <summary>
    /// Acts only on Down, and only when a view has focus and the tap lands outside it.
    /// </summary>
    private void HideKeyboardOnTapOutsideOfFocusedControl(MotionEvent motionEvent)
    {
        if (motionEvent.Action != MotionEventActions.Down)
        {
            return;
        }

        View currentFocus = CurrentFocus;

        if (currentFocus is null)
        {
            return;
        }

        if (currentFocus.IsTappedOutside(motionEvent) && NeedToHideKeyboard(motionEvent))
        {
            currentFocus.HideKeyboard();
        }
    }

    /// <summary>
    /// RawX and RawY are screen coordinates. If any enabled TextInputLayout or EditText lies under
    /// the finger, the keyboard stays up so focus can move between fields. Without a ViewGroup
    /// root, the keyboard is always hidden.
    /// </summary>
    private bool NeedToHideKeyboard(MotionEvent motionEvent)
    {
        var rootContentViewGroup = _rootContentView as ViewGroup;

        if (rootContentViewGroup is null)
        {
            return true;
        }

        foreach (View view in rootContentViewGroup.FindChildViewsAtPosition((int)motionEvent.RawX, (int)motionEvent.RawY))
        {
            if (view is Google.Android.Material.TextField.TextInputLayout { Enabled: true } or EditText { Enabled: true })
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Works as a one-shot. The flag is set before loading, so later URL changes are ignored. It is
    /// reset only on an exception, which lets the next bound URL retry. For AppKind.Level2 nothing
    /// is loaded, but the flag still stays set.
    /// </summary>
    private void RequestAlgoAppIfNeeded(string algoUrl)
    {
        if (_algoIsRequested || string.IsNullOrEmpty(algoUrl))
        {
            return;
        }

        try
        {
            _algoIsRequested = true;
            if (CurrentAppService.SelectedApp is not AppKind.Level2)
            {
                DroidWebViewsCacheService.GetOrInitialize().LoadUrl(algoUrl, false);
            }
        }
        catch (Exception e)
        {
            Logger.Error(e, "Failed to request algo app", false);
            _algoIsRequested = false;
        }
    }

    /// <summary>
    /// These view properties run FindViewById on every access; nothing is cached.
    /// </summary>
    private BottomMenuView BottomMenuView => FindViewById<BottomMenuView>(Resource.Id.bottom_menu);
    private View BottomNavigationShadowView => FindViewById<View>(Resource.Id.bottom_navigation_shadow);
    private NavigationProgressCircle NavigationProgressCircle => FindViewById<NavigationProgressCircle>(Resource.Id.bottomMenuProgressCircle);
    private ExtendedFloatingActionButton FloatingActionButton => FindViewById<ExtendedFloatingActionButton>(Resource.Id.fabOverlayTimeSales);
    /// <summary>
    /// The android.R.id.content container, which holds the inflated main_activity layout and
    /// carries the pre-draw listener.
    /// </summary>
    private View RootContentView => FindViewById<View>(Android.Resource.Id.Content);
}
