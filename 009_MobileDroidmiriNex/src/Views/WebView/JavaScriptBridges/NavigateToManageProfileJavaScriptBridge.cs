/*
 * Gives a WebView page a parameterless postMessage that opens the manage-profile screen. The call
 * only logs and queues Navigate on the main-thread dispatcher. Java exceptions there are logged
 * and not rethrown, and the page gets no result.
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

public class NavigateToManageProfileJavaScriptBridge : JObject
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(NavigateToManageProfileJavaScriptBridge));

    [JavascriptInterface]
    [Export("postMessage")]
    public void HandleWebViewCall()
    {
        _logger.Info("Got post message");

        _ = MainThreadDispatcher.ExecuteAsync(() =>
        {
            try
            {
                CommonInfrastructureServices.NavigateToManageProfileService.Navigate();
            }
            catch (Exception e)
            {
                _logger.Info("Failed navigate to Manage Profile from WebView");
                _logger.Error(e);
            }
        }, nameof(NavigateToManageProfileJavaScriptBridge) + "." + nameof(HandleWebViewCall));
    }
}
