/*
 * Android layer over MobileExceptionHandler. Initialize subscribes to Android's
 * unhandled-exception event, which routes those exceptions into the base Handle method, and it
 * enables Crashlytics collection inside a startup performance measurement.
 * ReportExceptionToOtherCrashSystems also records the exception in Crashlytics with two build
 * revision keys and then blocks the thread for one second. Java throwables are logged in formatted
 * form, and a java.lang.OutOfMemoryError is replaced by a JavaOutOfMemoryException. Once
 * OnHandleFinished runs, an error dialog is shown on the main activity and the process is killed
 * when the dialog is dismissed, or at once if no dialog can be shown.
 */
using System;
using System.Threading;
using Android.Runtime;
using Core.Tools.Application.Instrumentation;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Application.Instrumentation.Performance;
using Core.Tools.Extensions;
using Firebase.Crashlytics;
using Mobile.Droid.Infrastructure;
using Mobile.Droid.miriNex.Services;
using Mobile.Infrastructure;
using Mobile.Infrastructure.Exceptions;
using Mobile.Infrastructure.Instrumentation;
using Mobile.LocalizedStrings;
using AndroidX.AppCompat.App;
using Google.Android.Material.Dialog;
using Android.App;
using Android.Content;
using Mobile.Domain.Application.Configuration;
using Mobile.Droid.miriNex.Views.Main;

namespace Mobile.Droid.miriNex.Infrastructure.Instrumentation;

public class DroidExceptionHandler : MobileExceptionHandler
{
    /// <summary>
    /// Compared against the Java class name of a throwable to detect out-of-memory errors.
    /// </summary>
    private const string JavaLangOutOfMemoryError = "java.lang.OutOfMemoryError";
    /// <summary>
    /// The logger is created on first use and shared by all instances.
    /// </summary>
    private static readonly Lazy<ILogger> _logger = new(() => LoggerFactory.GetClassLogger(nameof(DroidExceptionHandler)));

    public DroidExceptionHandler(ICurrentDomainUnhandledExceptionService currentDomainUnhandledExceptionService)
        : base(currentDomainUnhandledExceptionService)
    {
    }

    public override void Initialize()
    {
        base.Initialize();

        AndroidEnvironment.UnhandledExceptionRaiser += AndroidEnvironmentOnUnhandledExceptionRaiser;
        StartupPerformanceService.Instance.Measure(InitializeCrashlytics);
    }

    private static void InitializeCrashlytics()
    {
        FirebaseCrashlytics.Instance.SetCrashlyticsCollectionEnabled(true);
    }

    protected override void ReportExceptionToOtherCrashSystems(string exceptionId, Exception exception)
    {
        base.ReportExceptionToOtherCrashSystems(exceptionId, exception);

        FirebaseCrashlytics firebaseCrashlytics = FirebaseCrashlytics.Instance;

        firebaseCrashlytics.SetCustomKey("Revision Number", DroidBuildConfiguration.Instance.GitRevisionCommitHash);
        firebaseCrashlytics.SetCustomKey("WebView Revision Number", DroidBuildConfiguration.Instance.EmbeddedWebViewRevisionCommitHash);

        // The .NET exception is converted to a Java Throwable so that Crashlytics can record it.
        firebaseCrashlytics.RecordException(Java.Lang.Throwable.FromException(exception));

        // Fixed 1000 ms pause on the calling thread after the record call; no completion signal
        // from Crashlytics is awaited.
        WaitUntilReportWillBeSent();
    }

    protected override bool IsExceptionIgnorable(Exception exception)
    {
        // An exception is ignorable if either the base rules or the Android detector accept it.
        return base.IsExceptionIgnorable(exception) || DroidIgnorableExceptionDetector.IsExceptionIgnorable(exception);
    }

    private static void WaitUntilReportWillBeSent()
    {
        Java.Lang.Thread.Sleep(1000);
    }

    private void AndroidEnvironmentOnUnhandledExceptionRaiser(object sender, RaiseThrowableEventArgs raiseThrowableEventArgs)
    {
        // The task returned by Handle is discarded, so the event handler does not wait for it.
        _ = Handle(raiseThrowableEventArgs.Exception);
    }

    protected override Exception EnrichLogAndTransformPlatformSpecificExceptionIfNeeded(Exception exception)
    {
        if (exception is Java.Lang.Throwable throwable)
        {
            string formattedException = JavaExceptionFormatter.Format(throwable);
            _logger.Value.Warn(formattedException);

            // The class-name lookup is wrapped in a try because reading the Java object can itself
            // throw. On failure the type stays empty and the exception passes through unchanged.
            string exceptionType = string.Empty;
            try
            {
                exceptionType = throwable.Class?.Name ?? string.Empty;
            }
            catch (Exception)
            {
            }

            if (exceptionType == JavaLangOutOfMemoryError)
            {
                // The wrapper does not carry the Java stack trace; it exists only in the warning
                // logged above.
                return new JavaOutOfMemoryException("This is a wrapper for java.lang.OutOfMemoryError. You can find the stack trace in logs under DroidExceptionHandler");
            }
        }

        // .NET exceptions and all other Java throwables are returned unchanged.
        return exception;
    }

    protected override void OnHandleFinished(ErrorType errorType)
    {
        // KillApplication is the dialog callback, so the process ends only after the user presses
        // OK, or when the dialog cannot be shown.
        ShowErrorDialog(errorType, KillApplication);
    }

    private static void ShowErrorDialog(ErrorType errorType, Action dialogHandler)
    {
        // The message is resolved on the calling thread; the work that touches the activity is
        // posted to the application's synchronization context.
        string errorMessage = GetErrorMessage(errorType);

        Android.App.Application.SynchronizationContext.Post(_ =>
        {
            MainActivity mainActivity = DroidInfrastructureServices.UIThreadMainActivityProvider.MainActivity;

            // Without a live activity there is nothing to host the dialog, so the handler runs
            // immediately.
            if (mainActivity == null || mainActivity.IsFinishing || mainActivity.IsDestroyed)
            {
                dialogHandler.Invoke();
                return;
            }

            try
            {
                // The dialog is not cancelable, so OK is the only way to dismiss it and reach the
                // handler.
                var dialog = new MaterialAlertDialogBuilder(mainActivity)
                    .SetTitle(MobileStrings.Error_WithExclamationPoint)
                    .SetMessage(errorMessage)
                    .SetCancelable(false)
                    .SetPositiveButton(MobileStrings.OK, (_, _) =>
                    {
                        dialogHandler.Invoke();
                    })
                    .Create();

                dialog.Show();
            }
            catch (Exception e)
            {
                // If building or showing the dialog throws, the handler still runs, so the kill
                // step is not skipped.
                _logger.Value.Warn(e, "Failed to show exception dialog");
                dialogHandler.Invoke();
            }
        }, null);
    }

    public override void Dispose()
    {
        AndroidEnvironment.UnhandledExceptionRaiser -= AndroidEnvironmentOnUnhandledExceptionRaiser;
        base.Dispose();
    }

    private static void KillApplication()
    {
        CommonInfrastructureServices.KillApplicationService.KillApplication();
    }
}
