/*
 * One order-book depth row holding optional bid and ask prices and a non-optional volume.
 */
using System.Diagnostics.CodeAnalysis;

namespace Mobile.Domain.PriceSnapshot
{
    [SuppressMessage("ReSharper", "MemberCanBePrivate.Global")]
    public class DepthSnapshotEntry : ISnapshotEntry
    {
        public decimal? Bid { get; set; }

        public decimal? Ask { get; set; }

        public decimal Volume { get; set; }
    }
}
