/*
 * Holds the sequence of depth entries it was given. The sequence is stored by reference and not
 * copied, so a lazy sequence is evaluated again each time it is enumerated.
 */
using System.Collections.Generic;
using Mobile.Domain.Deals;
using Mobile.Domain.PriceSnapshot;

namespace Mobile.Infrastructure.Server.Deals
{
    public sealed class DepthSnapshot : IDepthSnapshot
    {
        public DepthSnapshot(IEnumerable<DepthSnapshotEntry> entries)
        {
            Depthes = entries;
        }

        public IEnumerable<DepthSnapshotEntry> Depthes { get; }
    }
}
