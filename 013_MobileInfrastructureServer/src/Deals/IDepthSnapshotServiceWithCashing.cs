using Mobile.Domain.Deals;
using Mobile.Domain.Trade;

namespace Mobile.Infrastructure.Server.Deals;

/// <summary>
/// Depth-of-market snapshots by deal id, cached after the first successful fetch.
/// </summary>
public interface IDepthSnapshotServiceWithCashing : IDomainEntityByIdService<IDepthSnapshot>
{
}
