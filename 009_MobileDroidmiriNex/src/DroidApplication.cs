using System;
using System.Threading;
using Android.App;
using Android.Runtime;
using Core.Tools.Application.Instrumentation.Log;

namespace Mobile.Droid.miriNex;

/// <summary>
/// The app's Application class: Android creates it before any activity, and it lives as long as
/// the process. Its synchronization context posts to the main looper.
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
    }
}
