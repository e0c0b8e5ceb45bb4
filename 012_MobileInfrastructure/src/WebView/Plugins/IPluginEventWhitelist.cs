
/*
 * Declares whether a plugin event with a given payload type is allowed.
 */
namespace Mobile.Infrastructure.WebView.Plugins;

public interface IPluginEventWhitelist
{
    bool IsAllowed(int payloadType);
}
