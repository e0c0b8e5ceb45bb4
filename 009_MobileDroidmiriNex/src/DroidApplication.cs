using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.Runtime;
using Core.Container;
using Core.Tools;
using Core.Tools.Application.Configuration;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.cTrader;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Connection;
using Mobile.Droid.Infrastructure;
using Mobile.Droid.miriNex.Infrastructure.Container;
using Mobile.Infrastructure.Application.Startup;
using Mobile.Infrastructure.Application.Startup.Main;

namespace Mobile.Droid.miriNex;

/// <summary>
/// The app's Application class: Android creates it before any activity, and it lives as long as
/// the process. Its synchronization context posts to the main looper. OnCreate builds the container, fills
/// DroidInfrastructureServices and starts the initializer on the main thread.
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
        Container = CompositionRoot.Create([typeof(DroidApplication).Assembly]);
        Container.RegisterInstance<IDroidApplication>(this);
        Container.RegisterInstance<IBuildConfiguration>(DroidBuildConfiguration.Instance);
        Container.RegisterInstance<IShowDevelopmentFeatures>(DroidBuildConfiguration.Instance);
        Container.RegisterInstance(DroidBuildConfiguration.Instance);
        Container.RegisterInstance<IPrecompiledBrokerConfigurationSetProvider>(new DroidPrecompiledBrokerConfigurationSetProvider());
        Container.RegisterInstance<IProxyListsBuildConfiguration>(new ProxyListsBuildConfiguration());

        // The services are created on the main thread, where they live.
        InfrastructureServices.MainThreadDispatcher.ExecuteAsync(() =>
        {
            foreach (var property in typeof(DroidInfrastructureServices).GetProperties(BindingFlags.Public | BindingFlags.Static)
                         .Where(p => p.CanWrite && Container.IsRegistered(p.PropertyType)))
            {
                property.SetValue(null, Container.Resolve(property.PropertyType));
            }

            Container.Resolve<IMainApplicationInitializer>().BeginInitializeAsync();
        }, nameof(IMainApplicationInitializer.BeginInitializeAsync));
    }

    public static ExportContainer Container { get; private set; }
}
