/*
 * Immutable holder of four account-opening addresses: plain and framed, each with and without a
 * token. The constructor stores them unchecked.
 */
namespace Mobile.Domain.Application.Configuration.Elronex;

public class OpenAccountInfo : IOpenAccountInfo
{
    public OpenAccountInfo(string url, string frameUrl, string urlWithToken, string frameUrlWithToken)
    {
        Url = url;
        FrameUrl = frameUrl;
        UrlWithToken = urlWithToken;
        FrameUrlWithToken = frameUrlWithToken;
    }

    public string Url { get; }
    public string FrameUrl { get; }
    public string UrlWithToken { get; }
    public string FrameUrlWithToken { get; }
}
