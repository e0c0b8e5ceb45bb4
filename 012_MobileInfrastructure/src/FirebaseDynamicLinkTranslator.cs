/*
 * Takes the link query parameter out of an absolute URL and returns it as the deep link. A null,
 * empty or relative input, or a URL without that parameter, comes back unchanged.
 */
using System.Web;
using Core.Container;

namespace Mobile.Infrastructure;

[Export(InstanceKind.Singleton, typeof(IFirebaseDynamicLinkTranslator))]
public sealed class FirebaseDynamicLinkTranslator : IFirebaseDynamicLinkTranslator
{
    public string Translate(string link)
    {
        if (string.IsNullOrEmpty(link) || !Uri.TryCreate(link, UriKind.Absolute, out var uri))
        {
            return link;
        }

        // ParseQueryString percent-decodes the value, so an encoded inner link comes out readable.
        var deepLink = HttpUtility.ParseQueryString(uri.Query)["link"];
        return string.IsNullOrEmpty(deepLink) ? link : deepLink;
    }
}
