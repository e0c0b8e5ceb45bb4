/*
 * Immutable title plus two token-bearing addresses, one plain and one framed, exposed through
 * IMyLcgInfo.
 */
namespace Mobile.Domain.Application.Configuration.Elronex;

public class MyLcgInfo : IMyLcgInfo
{
    public MyLcgInfo(string title, string urlWithToken, string frameUrlWithToken)
    {
        Title = title;
        UrlWithToken = urlWithToken;
        FrameUrlWithToken = frameUrlWithToken;
    }

    public string Title { get; }
    public string UrlWithToken { get; }
    public string FrameUrlWithToken { get; }
}
