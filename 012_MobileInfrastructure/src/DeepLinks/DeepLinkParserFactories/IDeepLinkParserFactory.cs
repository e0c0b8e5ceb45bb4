/*
 * Declares selection of an ISpecificPrefixDeepLinkParser by a prefix string.
 */
using Mobile.Infrastructure.DeepLinks.SpecificPrefixDeepLinkParsers;

namespace Mobile.Infrastructure.DeepLinks.DeepLinkParserFactories
{
    public interface IDeepLinkParserFactory
    {
        ISpecificPrefixDeepLinkParser GetParser(string prefix);
    }
}
