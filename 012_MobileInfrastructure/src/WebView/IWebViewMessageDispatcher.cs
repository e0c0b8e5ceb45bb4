/*
 * Passes a message to the service chosen by its route, and raises PostMessageRequested with
 * outgoing message strings.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Mobile.Infrastructure.WebView
{
    /// <summary>
    /// The suppression lets the event stay an Action&lt;string&gt;.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1003:UseGenericEventHandlerInstances", Justification = "Keeping the same event structure as in Xamarin")]
    public interface IWebViewMessageDispatcher
    {
        void CallServiceByMessageRoute(WebViewPostMessageRoute route, string message);
        event Action<string> PostMessageRequested;
    }
}
