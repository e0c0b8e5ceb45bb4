/*
 * Takes text from a WebView page and has the shared SaveStringAsCsvFile service save and open it
 * under the name "invited_traders". The work runs on the UI-thread dispatcher, and the page call
 * returns before the file is written.
 */
using Android.Webkit;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Core.Tools.Threading.Dispatcher;
using Java.Interop;
using Mobile.Infrastructure;
using static Core.Tools.InfrastructureServices;
using JObject = Java.Lang.Object;
using Exception = Java.Lang.Exception;

namespace Mobile.Droid.miriNex.Views.WebView.JavaScriptBridges;

public class SaveStringAsCsvFileJavaScriptBridge : JObject
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(SaveStringAsCsvFileJavaScriptBridge));

    [JavascriptInterface]
    [Export("postMessage")]
    public void HandleWebViewCall(string data)
    {
        // Only whether the data is empty is logged, not its content, so file data stays out of the
        // log.
        var logMessage = data.IsEmpty()
            ? "empty"
            : "not empty";
        _logger.Info($"Got post message: file data is {logMessage}");

        // The UI-thread dispatcher is used here, where the other bridges use the main-thread one.
        // The task is discarded, so Java exceptions from SaveAndOpen are caught and logged inside
        // the action.
        _ = UIThreadDispatcher.ExecuteAsync(() =>
        {
            try
            {
                CommonInfrastructureServices.SaveStringAsCsvFile.SaveAndOpen(data, "invited_traders");
            }
            catch (Exception e)
            {
                _logger.Info("Failed to save a file from WebView");
                _logger.Error(e);
            }
        }, nameof(SaveStringAsCsvFileJavaScriptBridge) + "." + nameof(HandleWebViewCall));
    }
}
