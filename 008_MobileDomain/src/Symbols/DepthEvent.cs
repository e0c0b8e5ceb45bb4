/*
 * Carries one market-depth change: the quotes newly added and the ids of the deleted entries,
 * stored exactly as passed.
 */
using Mobile.Domain.Symbols.MarketDepth;

namespace Mobile.Domain.Symbols
{
    public class DepthEvent
    {
        public DepthEvent(DepthQuote[] newEntries, ulong[] deletedEntriesIds)
        {
            NewEntries = newEntries;
            DeletedEntriesIds = deletedEntriesIds;
        }

        public DepthQuote[] NewEntries { get; }

        public ulong[] DeletedEntriesIds { get; }
    }
}
