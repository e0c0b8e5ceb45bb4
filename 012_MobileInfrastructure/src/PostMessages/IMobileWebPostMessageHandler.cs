/*
 * Extends the parse-and-execute handler with an event that hands outgoing string messages to
 * subscribers.
 */
using System.Diagnostics.CodeAnalysis;

namespace Mobile.Infrastructure.PostMessages
{
    /// <summary>
    /// The suppression lets the event stay an Action&lt;string&gt;.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1003:UseGenericEventHandlerInstances", Justification = "Keeping the same event structure as in Xamarin")]
    public interface IMobileWebPostMessageHandler : IPostMessageHandler
    {
        event System.Action<string> PostMessageRequested;
    }
}
