/*
 * Holds the What's New version number last recorded as shown.
 */
using Mobile.Domain.Persistence;

namespace Mobile.Infrastructure.Services.WhatsNew
{
    public class WhatsNewMemento : IRootMemento, IStorableMemento
    {
        public int IsShownForVersion { get; set; }
    }
}
