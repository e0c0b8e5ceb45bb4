/*
 * Opens a URL sent from a WebView page in an external app or browser. Null, empty or whitespace
 * input is ignored. If opening fails, the error is logged and a generic error dialog is shown
 * through the dialog service on the main-thread dispatcher.
 */
using Android.Content;
using Android.Webkit;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Threading.Dispatcher;
using Java.Interop;
using Mobile.Infrastructure;
using Mobile.LocalizedStrings;
using static Core.Tools.InfrastructureServices;
using JObject = Java.Lang.Object;
using Exception = Java.Lang.Exception;

namespace Mobile.Droid.miriNex.Views.WebView.JavaScriptBridges;

public class NavigateToExternalBrowserJavaScriptBridge : JObject
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(NavigateToExternalBrowserJavaScriptBridge));

    [JavascriptInterface]
    [Export("postMessage")]
    public void HandleWebViewCall(string url)
    {
        _logger.Info("Got post message: " + url);

        if (string.IsNullOrWhiteSpace(url))
        {
            return;
        }
        
        try
        {
            // This call runs directly on the JavaScript interface thread; only the error dialog
            // goes through a dispatcher.
            CommonInfrastructureServices.ExternalAppUrlService.OpenInExternalAppOrBrowser(url);
        }
        catch (Exception e)
        {
            _logger.Info(e);
            _logger.DevError("Failed to start activity for url");
            ShowErrorDialog();
        }
    }
    
    private void ShowErrorDialog()
    {
        // The dialog task is discarded, so the web call returns without waiting for the user to
        // close the dialog.
        _ = MainThreadDispatcher.ExecuteAsync(() =>
            {
                return CommonInfrastructureServices.DialogService.ShowMessageBoxAsync(
                    MobileStrings.Error,
                    MobileStrings.ErrorOccurredPleaseTryAgainLaterIfTheProblemPersistPleaseContactSupport,
                    MobileStrings.Close);
            },
            nameof(NavigateToExternalBrowserJavaScriptBridge) + "." + nameof(ShowErrorDialog));
    }
}
