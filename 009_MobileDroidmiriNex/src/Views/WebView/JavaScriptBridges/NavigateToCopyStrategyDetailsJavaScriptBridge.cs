/*
 * Lets a WebView page ask to open a strategy details screen by calling the exported postMessage
 * with the strategy id as text. The call returns at once. Navigation runs later on the main-thread
 * dispatcher, and any failure there is logged together with the id.
 */
using Android.Webkit;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Threading.Dispatcher;
using Java.Interop;
using Mobile.Infrastructure;
using static Core.Tools.InfrastructureServices;
using JObject = Java.Lang.Object;
using Exception = Java.Lang.Exception;

namespace Mobile.Droid.miriNex.Views.WebView.JavaScriptBridges;

public class NavigateToCopyStrategyDetailsJavaScriptBridge : JObject
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(NavigateToCopyStrategyDetailsJavaScriptBridge));

    [JavascriptInterface]
    [Export("postMessage")]
    public void HandleWebViewCall(string strategyIdAsString)
    {
        _logger.Info("Got post message: " + strategyIdAsString);

        _ = MainThreadDispatcher.ExecuteAsync(() =>
        {
            try
            {
                // The id is passed on as the raw string; it is not parsed or checked here.
                CommonInfrastructureServices.NavigateToCopyStrategyDetailsPageService.NavigateToStrategy(strategyIdAsString);
            }
            catch (Exception e)
            {
                _logger.Info("Failed navigate to Strategy Details from WebView with id: " + strategyIdAsString);
                _logger.Error(e);
            }
        }, nameof(NavigateToCopyStrategyDetailsJavaScriptBridge));
    }
}
