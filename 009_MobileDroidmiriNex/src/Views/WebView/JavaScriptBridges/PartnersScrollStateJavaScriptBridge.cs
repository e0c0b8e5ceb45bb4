/*
 * Stores the latest scroll state reported by a WebView page, so native code can read it from
 * CurrentScrollState.
 */
using System;
using Android.Webkit;
using Core.Tools.Application.Instrumentation.Log;
using Java.Interop;
using Mobile.Views.Enums;
using JObject = Java.Lang.Object;

namespace Mobile.Droid.miriNex.Views.WebView.JavaScriptBridges;

public class PartnersScrollStateJavaScriptBridge : JObject
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(PartnersScrollStateJavaScriptBridge));
    public WebViewScrollState CurrentScrollState { get; private set; }

    [JavascriptInterface]
[Export("postMessage")]
    public void HandleWebViewCall(string scrollState)
    {
        _logger.Info("Got post message: " + scrollState);

        // Empty input, and text that does not parse as a WebViewScrollState, leave the previous
        // state unchanged. This TryParse overload is case-sensitive and also accepts numeric text
        // such as "1".
        if (string.IsNullOrEmpty(scrollState))
        {
            return;
        }
        
        if (Enum.TryParse(scrollState, out WebViewScrollState state))
        {
            CurrentScrollState = state;
        }
    }
}
