/*
 * Plugin bridge identified by BridgeId, with a nullable plugin id; it sends messages and analytic
 * error reasons.
 */
namespace Mobile.Infrastructure.WebView.Plugins
{
    public interface IEventBasedPluginJavaScriptBridge
    {
        string BridgeId { get; }
        long? PluginId { get; }
        string PluginTitle { get; }

        void SendMessage(string message);

        void SendAnalyticError(string reason);
    }
}
