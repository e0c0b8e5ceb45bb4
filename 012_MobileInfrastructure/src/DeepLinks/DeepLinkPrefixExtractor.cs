/*
 * Splits a link on '/' and returns the first segment that HasChars accepts, so "/watchlists/x"
 * gives "watchlists"; it throws InvalidDeepLinkException when no segment qualifies.
 */
using System.Linq;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Deeplinks;

namespace Mobile.Infrastructure.DeepLinks;

[Export(typeof(IDeepLinkPrefixExtractor), InstanceKind.Global)]
public class DeepLinkPrefixExtractor : IDeepLinkPrefixExtractor
{
    public string ExtractPrefix(string uri)
    {
        string match = uri.Split('/').FirstOrDefault(s => s.HasChars());

        if (match.IsNullOrEmpty())
            throw new InvalidDeepLinkException(uri);

        return match;
    }
}
