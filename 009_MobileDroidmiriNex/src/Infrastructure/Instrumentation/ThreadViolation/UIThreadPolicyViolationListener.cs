/*
 * Receives StrictMode thread-policy violations. It drops those without a stack trace or whose text
 * contains an ignored fragment. It logs the rest as errors and queues a message box with the
 * violation text, shown on the main thread once app services are initialized.
 */
using System;
using System.Linq;
using Android.OS.Strictmode;
using Core.Tools.Application;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Mobile.Infrastructure;
using Mobile.LocalizedStrings;
using Java.Lang;

namespace Mobile.Droid.miriNex.Infrastructure.Instrumentation.ThreadViolation;

public class UIThreadPolicyViolationListener : Java.Lang.Object, Android.OS.StrictMode.IOnThreadViolationListener
{
    /// <summary>
    /// Any violation whose ToString text contains one of these fragments is skipped.
    /// </summary>
    private static readonly string[] _ignoredMessages = {"com.segment.analytics.SegmentIntegration"};
    private readonly Lazy<IAppServicesInitializedTaskProvider> _appServicesInitializedTaskProviderLazy;

    public UIThreadPolicyViolationListener(Lazy<IAppServicesInitializedTaskProvider> appServicesInitializedTaskProviderLazy)
    {
        _appServicesInitializedTaskProviderLazy = appServicesInitializedTaskProviderLazy;
    }

    /// <summary>
    /// The logger is looked up on every access, not cached.
    /// </summary>
    private static ILogger Logger => LoggerFactory.GetClassLogger(nameof(UIThreadPolicyViolationListener));

    public void OnThreadViolation(Violation v)
    {
        if (v == null || v.StackTrace == null)
        {
            return;
        }

        string message = v.ToString();

        if (_ignoredMessages.Any(message.Contains))
        {
            return;
        }

        Logger.Error(v, null, false);

        ShowDialog(message);
    }

    private void ShowDialog(string message)
    {
        // The provider is resolved lazily, at the first reported violation that is not skipped.
        _appServicesInitializedTaskProviderLazy.Value.ExecuteInMainThreadWhenInitialized(() =>
        {
            CommonInfrastructureServices.DialogService.ShowMessageBoxAsync("UI thread policy violation Detected", "Error was sent to obdaVia:\n" + message, MobileStrings.OK);
        }, "Show UI thread policy violation Detected Dialog");
    }
}
