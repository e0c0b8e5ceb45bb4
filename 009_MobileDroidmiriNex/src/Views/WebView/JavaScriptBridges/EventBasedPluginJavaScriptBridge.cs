/*
 * Two-way message bridge between a plugin page in an Android WebView and the shared plugin message
 * dispatcher. The constructor registers the bridge under a new random BridgeId.
 * InjectEventListenerScript adds a page listener for 'message-to-host' events, and that listener
 * calls back into the exported handlePluginEvent or handleErrorEvent. HandlePluginEvent passes the
 * text, with the BridgeId, to the dispatcher on the main-thread dispatcher. SendMessage sends data
 * the other way by raising 'message-from-host' in the page, and Dispose unregisters the BridgeId.
 */
using System;
using System.Threading;
using Android.Webkit;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Threading.Dispatcher;
using Java.Interop;
using Mobile.Infrastructure;
using Mobile.Infrastructure.WebView.Plugins;
using Mobile.ViewModels.Plugins;
using static Core.Tools.InfrastructureServices;
using JObject = Java.Lang.Object;

namespace Mobile.Droid.miriNex.Views.WebView.JavaScriptBridges;

public class EventBasedPluginJavaScriptBridge : JObject, IEventBasedPluginJavaScriptBridge
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(EventBasedPluginJavaScriptBridge));
    private readonly Android.Webkit.WebView _webView;
    private readonly IPluginErrorAnalyticSender? _pluginErrorAnalyticSender;
    private readonly IPluginMessageDispatcher _pluginMessageDispatcher;
    /// <summary>
    /// This is the key under which the instance is registered with and unregistered from the
    /// dispatcher, and it is passed along with every incoming message.
    /// </summary>
    public string BridgeId { get; } = Guid.NewGuid().ToString();
    public long? PluginId { get; }
    public string? PluginTitle { get; }

    public EventBasedPluginJavaScriptBridge(Android.Webkit.WebView webView, IPluginErrorAnalyticSender? pluginErrorAnalyticSender, long? pluginId, string? pluginTitle)
    {
        _webView = webView;
        _pluginErrorAnalyticSender = pluginErrorAnalyticSender;
        _pluginMessageDispatcher = CommonInfrastructureServices.PluginMessageDispatcher;
        PluginId = pluginId;
        PluginTitle = pluginTitle;
        
        _pluginMessageDispatcher.RegisterBridge(BridgeId, this);
    }

    public void SendMessage(string message)
    {
         // The work is posted to the WebView's thread because WebView methods such as
         // EvaluateJavascript must run there. Errors are caught inside the posted action, since it
         // runs later, outside this call.
         _webView.Post(() =>
         {
             try
             {
                 // The message is inserted as a JavaScript expression, not as a quoted string. For
                 // example, a message of {"a":1} yields data: {"a":1}, so the page receives an
                 // object.
                 var escapedData = message.Replace("'", "\\'");
                 var script = $"window.dispatchEvent(new MessageEvent('message-from-host', {{ data: {escapedData} }}));";
                 _logger.Info($"Dispatching script: {script}");
                 _webView.EvaluateJavascript(script, null);
             }
             catch (Exception ex)
             {
                 _logger.Error(ex, $"Error dispatching message to WebView: {ex.Message}");
             }
         });
    }
    
    public void SendAnalyticError(string reason)
    {
        _pluginErrorAnalyticSender?.SendPluginErrorAnalytic(reason);
    }

    public void InjectEventListenerScript()
    {
        _webView.Post(() =>
         {
             // The listener calls the bridge by the global name EventBasedPluginJavaScriptBridge,
             // so the bridge must be added to the WebView under exactly that name. Object payloads
             // are turned into JSON text, and non-object data is passed on unchanged.
             var script = @"
        window.addEventListener('message-to-host', function (event) {
            if (event && event.data) {
                try {
                    var messageData = typeof event.data === 'object' ? JSON.stringify(event.data) : event.data;
                    EventBasedPluginJavaScriptBridge.handlePluginEvent(messageData);
                } catch (error) {
                    EventBasedPluginJavaScriptBridge.handleErrorEvent(messageData);
                }
            }
        });
        ";

             _webView.EvaluateJavascript(script, null);
             _logger.Info("Event listener script injected");
         });
    }

    /// <summary>
    /// Handle plugin event from WebView JavaScript
    /// </summary>
    /// <param name="message"> json of plugin message event</param>
    [Android.Webkit.JavascriptInterface]
    [Export("handlePluginEvent")]
    public void HandlePluginEvent(string message)
    {
        _logger.Info($"Got plugin event message: {message}");
        
        // JavaScript interface calls arrive on a WebView background thread, so handling moves to
        // the main-thread dispatcher at Send priority. The returned task is discarded, so failures
        // are caught and logged inside the action.
        _ = MainThreadDispatcher.ExecuteAsync(() =>
        {
            try
            {
                _pluginMessageDispatcher.HandleMessage(message, BridgeId);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"Failed to process plugin event: {ex.Message}");
            }
        }, nameof(EventBasedPluginJavaScriptBridge), DispatcherPriority.Send, CancellationToken.None);
    }

    [Android.Webkit.JavascriptInterface]
    [Export("handleErrorEvent")]
    public void HandleErrorEvent(string message)
    {
        // Only logs the payload that the page listener could not forward; nothing is dispatched.
        _logger.Error($"Failed to process plugin event from listener: {message}");
    }
    
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // Unregistering goes through the same main-thread dispatcher as incoming messages. It
            // happens only when disposing is true, that is, on an explicit Dispose and not on
            // finalization.
            _ = MainThreadDispatcher.ExecuteAsync(() =>
            {
                _pluginMessageDispatcher.UnregisterBridge(BridgeId);
            }, nameof(EventBasedPluginJavaScriptBridge), DispatcherPriority.Send, CancellationToken.None);
        }
        
        base.Dispose(disposing);
    }
}
