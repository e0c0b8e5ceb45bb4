
/*
 * Declares whether a given integer payload type is allowed.
 */
namespace Mobile.Infrastructure.WebView.Plugins;

public interface IWhiteList
{
    bool IsAllowed(int payloadType);
}
