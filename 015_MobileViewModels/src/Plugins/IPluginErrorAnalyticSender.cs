/*
 * Sends an analytics event about a plugin error, along with a reason text.
 */
namespace Mobile.ViewModels.Plugins
{
    public interface IPluginErrorAnalyticSender
    {
        void SendPluginErrorAnalytic(string reason);
    }
}
