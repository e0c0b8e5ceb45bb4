/*
 * Factory contract producing a request creator for a CIdCloudObject-derived domain type.
 */
using Mobile.Domain.CId.Watchlist;

namespace Mobile.Infrastructure.Server.Connection.CId.HubCloudRequestCreator;

public interface ICIdCloudRequestCreatorFactory<in TDomainObject>
where TDomainObject : CIdCloudObject
{
    ICIdCloudRequestCreator<TDomainObject> Create();
}
