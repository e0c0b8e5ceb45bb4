/*
 * Bridges are registered and unregistered under a string id, and InitSync and HandleMessage name a
 * bridge by that same id.
 */
namespace Mobile.Infrastructure.WebView.Plugins
{
    public interface IPluginMessageDispatcher
    {
        void RegisterBridge(string bridgeId, IEventBasedPluginJavaScriptBridge bridge);
        void UnregisterBridge(string bridgeId);
        void InitSync(string bridgeId);
        void HandleMessage(string message, string bridgeId);
    }
}
