/*
 * A depth snapshot exposes its entries as an enumerable of DepthSnapshotEntry values under the
 * name Depthes.
 */
using Mobile.Domain.PriceSnapshot;
using System.Collections.Generic;

namespace Mobile.Domain.Deals
{
    public interface IDepthSnapshot
    {
        IEnumerable<DepthSnapshotEntry> Depthes { get; }
    }
}
