/*
 * Titled link info: a title plus a URL and a frame URL, both carrying tokens.
 */
#nullable enable
namespace Mobile.Domain.Application.Configuration.Elronex
{
  public interface IMyElronexInfo
  {
    string Title { get; }

    string UrlWithToken { get; }

    string FrameUrlWithToken { get; }
  }
}
