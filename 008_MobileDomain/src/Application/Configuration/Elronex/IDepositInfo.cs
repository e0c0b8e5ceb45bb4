/*
 * Deposit link pair: a URL and a frame URL, each carrying a token.
 */
#nullable enable
namespace Mobile.Domain.Application.Configuration.Elronex
{
  public interface IDepositInfo
  {
    string UrlWithToken { get; }

    string FrameUrlWithToken { get; }
  }
}
