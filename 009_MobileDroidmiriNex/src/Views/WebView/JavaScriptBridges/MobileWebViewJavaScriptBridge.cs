/*
 * Connects a web app in a WebView with the shared message dispatcher in both directions. Native
 * messages from the dispatcher's PostMessageRequested event are delivered through
 * window.postMessage, but only after the page has sent a "MobileWeb/Ready" message. Until then
 * they wait in a queue, which is sent in order when that message arrives. Page calls to the
 * exported postMessage are classified by the type parser and, unless unhandled or the ready
 * signal, passed to the dispatcher on the main thread.
 */
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Nodes;
using Android.Webkit;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Threading.Dispatcher;
using Java.Interop;
using Mobile.Infrastructure;
using Mobile.Infrastructure.WebView;
using static Core.Tools.InfrastructureServices;
using JObject = Java.Lang.Object;
using Exception = Java.Lang.Exception;

namespace Mobile.Droid.miriNex.Views.WebView.JavaScriptBridges;

public class MobileWebViewJavaScriptBridge : JObject
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(MobileWebViewJavaScriptBridge));
    private readonly Android.Webkit.WebView _webView;
    private readonly Queue<string> _queue = new();
    /// <summary>
    /// Set by the first ready message and never cleared, so after that every native message is sent
    /// at once instead of queued.
    /// </summary>
    private bool _initialized;

    public MobileWebViewJavaScriptBridge(Android.Webkit.WebView webView)
    {
        _webView = webView;
        CommonInfrastructureServices.WebViewMessageDispatcher.PostMessageRequested += SendPostMessage;
    }

    private void SendPostMessage(string message)
    {
        if (!_initialized)
        {
            _logger.Warn("WebView is not initialized! Storing message in queue. It's bad");
            
            // Queued messages keep their arrival order, and the queue has no size limit.
            _queue.Enqueue(message);
            return;
        }
        
        SendPostMessageInternal(message);
    }

    private void SendQueuedMessagesIfNeeded()
    {
        if (_queue.Count==0)
        {
            return;
        }
        
        // TryDequeue empties the queue in first-in, first-out order. Each message is posted to the
        // WebView separately.
        while (_queue.TryDequeue(out var postMessage))
        {
            SendPostMessageInternal(postMessage);
        }
    }

    private void SendPostMessageInternal(string message)
    {
        _logger.Info("Native sends to WebView:\n" + message);

        _webView.Post(() =>
        {
            // JsonSerializer.Serialize turns the message into a quoted JSON string literal, so the
            // page always receives a string. For example, abc becomes window.postMessage("abc",
            // '*'). The '*' target origin places no restriction on which origin receives it.
            _webView.EvaluateJavascript("window.postMessage(" + JsonSerializer.Serialize(message) + ", '*');", null);
        });
    }

    [JavascriptInterface]
    [Export("postMessage")]
    public void HandleWebViewCall(string message)
    {
        _logger.Info("Web sends to Native:\n" + message);

        // The route decides the handling. NotHandled is logged and dropped, MiscCommands may be
        // the ready signal, and every other route goes to the dispatcher.
        var messageRoute = CommonInfrastructureServices.WebViewMessageTypeParser.Parse(message);
        if (messageRoute == WebViewPostMessageRoute.NotHandled)
        {
            _logger.Info("Unknown webView message type!");
            return;
        }
        
        // The ready message is consumed here and never reaches the dispatcher. A repeated ready
        // message only adds a warning before the same flush.
        if (messageRoute==WebViewPostMessageRoute.MiscCommands && CheckIfItIsWebIsReadyMessage(message))
        {
            if (_initialized)
            {
                _logger.Warn("WebView is already initialized! It's strange");
            }
            _initialized = true;
            SendQueuedMessagesIfNeeded();
            return;
        }

        _ = MainThreadDispatcher.ExecuteAsync(() =>
        {
            try
            {
                CommonInfrastructureServices.WebViewMessageDispatcher.CallServiceByMessageRoute(messageRoute, message);
            }
            catch (System.Exception e)
            {
                _logger.Error(e, "Failed to save execute webView action");
            }
        }, nameof(MobileWebViewJavaScriptBridge));
    }
    
    /// <summary>
    /// Returns true only for valid JSON whose top-level "type" value is the string
    /// "MobileWeb/Ready". For example, {"type":"MobileWeb/Ready"} gives true, while
    /// {"type":"Other"} or an object without "type" gives false. Text that is not valid JSON is
    /// logged and gives false.
    /// </summary>
    private static bool CheckIfItIsWebIsReadyMessage(in string message)
    {
        JsonNode? jsonNode;
        try
        {
            jsonNode = JsonNode.Parse(message);
        }
        catch (JsonException e)
        {
            _logger.DevError($"Failed to parse json message from webView. Reason: {e.Message}");
            return false;
        }
        
        return jsonNode?["type"]?.GetValue<string>() == "MobileWeb/Ready";
    }

    protected override void Dispose(bool disposing)
    {
        // Unsubscribes whatever the value of disposing, so the shared dispatcher's event no longer
        // refers to this bridge.
        CommonInfrastructureServices.WebViewMessageDispatcher.PostMessageRequested -= SendPostMessage;
        base.Dispose(disposing);
    }
}
