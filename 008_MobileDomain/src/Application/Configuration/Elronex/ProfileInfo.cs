/*
 * Immutable pair of profile addresses, one plain and one carrying a token.
 */
namespace Mobile.Domain.Application.Configuration.Elronex;

public class ProfileInfo
{
    public ProfileInfo(string url, string urlWithToken)
    {
        Url = url;
        UrlWithToken = urlWithToken;
    }

    public string Url { get; }
    public string UrlWithToken { get; }
}
