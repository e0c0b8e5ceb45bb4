/*
 * Switches Android StrictMode's UI-thread policy on or off to follow a settings service. The
 * constructor subscribes to the service's Changed event. Each change is marshalled to the UI
 * thread, where Enable or Disable runs, and both assert that they are on the UI thread. Dispose
 * removes the subscription.
 */
using System;
using Android.OS;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.Dispatcher;
using Mobile.ViewModels.TestTools.UIThreadPolicyViolation;

namespace Mobile.Droid.miriNex.Infrastructure.Instrumentation.ThreadViolation;

public class UIThreadPolicyInitializer : IDisposable
{
    private readonly IUIThreadPolicyViolationSettingsService _settingsService;
    private readonly IUIThreadExecutor _uiThreadExecutor;
    private readonly Func<UIThreadPolicyViolationListener> _uiThreadPolicyViolationListenerFactory;

    public UIThreadPolicyInitializer(IUIThreadExecutor uiThreadExecutor, IUIThreadPolicyViolationSettingsService settingsService,
        Func<UIThreadPolicyViolationListener> uiThreadPolicyViolationListenerFactory)
    {
        _settingsService = settingsService;
        _uiThreadPolicyViolationListenerFactory = uiThreadPolicyViolationListenerFactory;
        _uiThreadExecutor = uiThreadExecutor;
        _settingsService.Changed += OnSettingsChanged;
    }

    private void OnSettingsChanged()
    {
        _uiThreadExecutor.Execute(() =>
        {
            if (_settingsService.IsEnabled)
            {
                Enable();
            }
            else
            {
                Disable();
            }
        }, $"{nameof(UIThreadPolicyInitializer)}.{nameof(OnSettingsChanged)}");
    }

    public void Enable()
    {
        ThreadAssert.IsUI();

        // Flags every detectable violation except disk reads and logs each one.
        var builder = new StrictMode.ThreadPolicy.Builder().DetectAll().PermitDiskReads().PenaltyLog();

        // On SDK levels above 28, violations also go to a newly created listener that runs through
        // the UI executor, cast to a Java executor. Lower levels flash the screen instead.
        if (Build.VERSION.SdkInt > BuildVersionCodes.P) // 28
        {
            builder.PenaltyListener((Java.Util.Concurrent.IExecutor)_uiThreadExecutor, _uiThreadPolicyViolationListenerFactory());
        }
        else
        {
            builder.PenaltyFlashScreen();
        }

        StrictMode.SetThreadPolicy(builder.Build());
    }

    public void Disable()
    {
        ThreadAssert.IsUI();
        // PermitAll replaces the whole policy, turning every check off.
        StrictMode.SetThreadPolicy(new StrictMode.ThreadPolicy.Builder().PermitAll().Build());
    }

    public void Dispose()
    {
        _settingsService.Changed -= OnSettingsChanged;
    }
}
