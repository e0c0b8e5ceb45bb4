using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.OS;
using Android.Runtime;
using Core.Container;
using Core.Tools;
using Core.Tools.Application.Configuration;
using Core.Tools.Application;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Threading.Dispatcher;
using Mobile.cTrader;
using Mobile.Domain.Application;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Connection;
using Mobile.Domain.Instrumentation.IntelligenceLogging;
using Mobile.Domain.Instrumentation.Log;
using Mobile.Droid.miriNex.Configuration;
using Mobile.Droid.miriNex.CoreBinding;
using Mobile.Droid.Infrastructure;
using Mobile.Droid.Infrastructure.Application.Lifecycle;
using Mobile.Droid.Infrastructure.Views;
using Mobile.Droid.ViewModels.Main;
using Mobile.Droid.miriNex.Infrastructure.Container;
using Mobile.Droid.miriNex.Infrastructure.Threading;
using Mobile.Infrastructure.Application.Startup;
using Mobile.Infrastructure.Application.States;
using Mobile.Infrastructure.Application.Startup.Main;

namespace Mobile.Droid.miriNex;

/// <summary>
/// The app's Application class: Android creates it before any activity, and it lives as long as
/// the process. Its synchronization context posts to the main looper. OnCreate builds the container, fills
/// DroidInfrastructureServices and starts the initializer on the main thread; a main activity gets the main page's
/// view model.
/// </summary>
[Application(Name = "mobile.droid.ctrader.DroidApplication")]
public class DroidApplication : Application, IDroidApplication
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(DroidApplication));

    public DroidApplication()
    {
    }

    protected DroidApplication(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }

    SynchronizationContext IDroidApplication.SynchronizationContext => SynchronizationContext;

    public override void OnCreate()
    {
        _logger.Info("Performance | DroidApplication OnCreate started");
        base.OnCreate();

        DroidExportAttributesAssertionService.AssertIfNeeded();
        // The binding layer's Android parts (binding contexts of inflated layouts, target bindings of views).
        new DroidBindingInitializer().Initialize();
        // Bindings take view model changes to the UI thread through this dispatcher (it makes itself the binding
        // layer's instance); without a running looper they stay on the raising thread.
        if (Looper.MainLooper.Thread != null)
        {
            _ = new MvxAndroidUIThreadDispatcher();
        }
        // The UI thread is the main looper's. Without a host that runs the looper (a test that starts only the
        // application), the UI work gets a queue thread of its own.
        Container = CompositionRoot.Create([typeof(DroidApplication).Assembly],
            Looper.MainLooper.Thread != null ? new LooperUIThreadDispatcher(Looper.MainLooper) : null);
        Container.RegisterInstance<IDroidApplication>(this);
        Container.RegisterInstance<IBuildConfiguration>(DroidBuildConfiguration.Instance);
        Container.RegisterInstance<IShowDevelopmentFeatures>(DroidBuildConfiguration.Instance);
        Container.RegisterInstance(DroidBuildConfiguration.Instance);
        Container.RegisterInstance<IPrecompiledBrokerConfigurationSetProvider>(new DroidPrecompiledBrokerConfigurationSetProvider());
        Container.RegisterInstance<IProxyListsBuildConfiguration>(new ProxyListsBuildConfiguration());

        // Android reports every activity's lifecycle to the application.
        var activityLifecycleCallbacks = new ActivityLifecycleCallbacks();
        activityLifecycleCallbacks.ActivityCreated += SetMainPageViewModel;
        // A resumed activity puts the app in the foreground, a paused one takes it out.
        activityLifecycleCallbacks.ActivityResumed += _ => SetForeground(true);
        activityLifecycleCallbacks.ActivityPaused += _ => SetForeground(false);
        RegisterActivityLifecycleCallbacks(activityLifecycleCallbacks);

        // The services are created on the main thread, where they live, before OnCreate returns: the activity that
        // Android creates next uses them in its OnCreate.
        InfrastructureServices.MainThreadDispatcher.ExecuteAsync(() =>
        {
            foreach (var property in typeof(DroidInfrastructureServices).GetProperties(BindingFlags.Public | BindingFlags.Static)
                         .Where(p => p.CanWrite && Container.IsRegistered(p.PropertyType)))
            {
                property.SetValue(null, Container.Resolve(property.PropertyType));
            }
        }, nameof(DroidInfrastructureServices)).Wait();
        // What waits for the UI thread's services (the date and time pickers) goes on from here.
        UIThreadServicesInitializedTaskProvider.Initialize();

        // The log service that the start stages configure (minimum level) and read (logout logs). No Sentry wrapper
        // is built on Android; critical events go to the ObdaVia service.
        Container.Resolve<ILogServiceProvider>().Initialize(
            Container.Resolve<ILogServiceFactory>().Create(null, Container.Resolve<IObdaViaServiceFactory>().Create()));

        InfrastructureServices.MainThreadDispatcher.ExecuteAsync(() =>
        {
            Container.Resolve<IMainApplicationInitializer>().BeginInitializeAsync();
        }, nameof(IMainApplicationInitializer.BeginInitializeAsync));
    }

    /// <summary>
    /// Reported from the UI thread; the application state lives on the main thread.
    /// </summary>
    private static void SetForeground(bool isActive)
    {
        InfrastructureServices.MainThreadDispatcher.ExecuteAsync(() => Container.Resolve<ForegroundApplicationState>().SetActive(isActive),
            nameof(ForegroundApplicationState));
    }

    /// <summary>
    /// Gives a created main activity its view model, the main page's, once the services are initialized: made on the
    /// main thread, where view models live, and set on the activity's (UI) thread.
    /// </summary>
    private static async void SetMainPageViewModel(Activity activity)
    {
        if (activity is not (BindableActivity bindableActivity and IMainActivity))
        {
            return;
        }

        await Container.Resolve<IAppServicesInitializedTaskProvider>().InitializedTask;
        IThreadDispatcher mainThreadDispatcher = InfrastructureServices.MainThreadDispatcher;
        var viewModel = await mainThreadDispatcher.ExecuteAsync(() => Container.Resolve<IDroidMainPageViewModel>(), nameof(IDroidMainPageViewModel));
        await InfrastructureServices.UIThreadDispatcher.ExecuteAsync(() =>
        {
            if (bindableActivity.IsDestroyed)
            {
                viewModel.Dispose();
                return;
            }

            bindableActivity.ViewModel = viewModel;
        }, nameof(SetMainPageViewModel));
    }

    public static ExportContainer Container { get; private set; }
}
