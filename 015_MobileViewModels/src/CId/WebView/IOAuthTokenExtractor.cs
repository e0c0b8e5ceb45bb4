/*
 * Reads a token from a URL and returns it together with a found flag.
 */
namespace Mobile.ViewModels.CId.WebView;

public interface IOAuthTokenExtractor
{
    (bool hasToken, string token) TryGetToken(string url);
}
