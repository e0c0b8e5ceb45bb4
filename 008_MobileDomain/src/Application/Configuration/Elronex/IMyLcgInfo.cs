/*
 * A title and two tokenized URLs, one plain and one meant for frames.
 */
namespace Mobile.Domain.Application.Configuration.Elronex;

public interface IMyLcgInfo
{
    string Title { get; }

    string UrlWithToken { get; }

    string FrameUrlWithToken { get; }
}
