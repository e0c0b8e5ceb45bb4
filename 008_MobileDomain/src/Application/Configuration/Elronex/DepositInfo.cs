/*
 * Immutable pair of deposit addresses, one plain with a token and one framed with a token.
 */
namespace Mobile.Domain.Application.Configuration.Elronex;

public class DepositInfo : IDepositInfo
{
    public DepositInfo(string urlWithToken, string frameUrlWithToken)
    {
        UrlWithToken = urlWithToken;
        FrameUrlWithToken = frameUrlWithToken;
    }

    public string UrlWithToken { get; }
    public string FrameUrlWithToken { get; }
}
