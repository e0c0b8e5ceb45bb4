/*
 * Declares extraction of one string from a string-to-string parameter dictionary.
 */
using System.Collections.Generic;

namespace Mobile.Infrastructure.DeepLinks
{
    public interface INotificationDeepLinkExtractor
    {
        string Extract(IDictionary<string, string> parameters);
    }
}
