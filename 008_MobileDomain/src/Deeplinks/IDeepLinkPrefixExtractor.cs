/*
 * Extracts a prefix string from a deep-link URL string.
 */
namespace Mobile.Domain.Deeplinks;

public interface IDeepLinkPrefixExtractor
{
    string ExtractPrefix(string url);
}
