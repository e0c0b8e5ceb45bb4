/*
 * Builds hub-cloud protobuf requests for get-all, filtered search, create, update and remove on
 * one domain type. Remove takes the base CIdCloudObject, so any cloud object can be removed.
 */
using Core.Protobuf.CId.Messages;
using Mobile.Domain.CId.Watchlist;

namespace Mobile.Infrastructure.Server.Connection.CId.HubCloudRequestCreator;

public interface ICIdCloudRequestCreator<in TDomainObject>
{
    ProtoHubCloudGetAllReq GetAll();
    ProtoHubCloudSearchReq Search( IEnumerable<ProtoHubCloudFilter> filter );
    ProtoHubCloudCreateReq Create( TDomainObject domainObject );
    ProtoHubCloudUpdateReq Update( TDomainObject domainObject );
    ProtoHubCloudRemoveReq Remove( CIdCloudObject domainObject );
}
