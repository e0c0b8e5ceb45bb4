/*
 * Gives the chat deep-link parser its own service type, which DeepLinkParserFactory resolves
 * lazily and reuses.
 */
using System.Collections.Specialized;

namespace Mobile.Infrastructure.DeepLinks.SpecificPrefixDeepLinkParsers;

public interface IChatDeepLinkParser : ISpecificPrefixDeepLinkParser
{
}
