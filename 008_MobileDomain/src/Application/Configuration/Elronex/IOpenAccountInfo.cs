/*
 * Account-opening links: plain and frame URLs, each given with and without a token.
 */
#nullable enable

namespace Mobile.Domain.Application.Configuration.Elronex;

public interface IOpenAccountInfo
{
  string Url { get; }

  string FrameUrl { get; }

  string UrlWithToken { get; }

  string FrameUrlWithToken { get; }
}
