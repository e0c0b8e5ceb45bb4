
/*
 * Declares whether a URL, given as a string or a Uri, is allowed.
 */
namespace Mobile.Infrastructure.WebView;

public interface IWebViewPluginStoreUrlValidator
{
    bool IsAllowedUrl(string url);
    bool IsAllowedUrl(Uri uri);
}
