/*
 * Builds the request creator for one cloud object type: the proto object type is picked from the
 * generic argument, the domain-to-proto translator is passed through, and a function adds a
 * broker-name index filter to each object sent. Only CIdCloudWatchlistOrder maps to
 * ProtoHubCloudOrder; every other type, watchlists included, maps to Watchlist.
 */
using Core.Container;
using Core.Protobuf.CId.Messages;
using Mobile.Domain.CId.Watchlist;
using Mobile.Infrastructure.Server.Connection.CId.Translators;

namespace Mobile.Infrastructure.Server.Connection.CId.HubCloudRequestCreator;

/// <summary>
/// Request creators for the cloud object types the app keeps: watchlists and their order, both indexed by broker name
/// (the index that CloudWatchlistSearchFiltersProvider searches).
/// </summary>
[Export(typeof(ICIdCloudRequestCreatorFactory<>))]
public sealed class CIdCloudRequestCreatorFactory<TDomainObject> : ICIdCloudRequestCreatorFactory<TDomainObject> where TDomainObject : CIdCloudObject
{
    private const string BrokerNameIndex = "brokerName";

    private readonly ICIdCloudDomainToProtoTranslator<TDomainObject> _translator;

    public CIdCloudRequestCreatorFactory(ICIdCloudDomainToProtoTranslator<TDomainObject> translator)
    {
        _translator = translator;
    }

    public ICIdCloudRequestCreator<TDomainObject> Create()
    {
        var type = typeof(TDomainObject) == typeof(CIdCloudWatchlistOrder) ? ProtoHubCloudObjectType.ProtoHubCloudOrder : ProtoHubCloudObjectType.Watchlist;
        // An object whose broker name is null, or whose type is neither a watchlist nor an order,
        // gets an empty filter list, so it is sent without the broker-name index.
        return new CIdCloudRequestCreator<TDomainObject>(type, _translator, domainObject => BrokerName(domainObject) is { } brokerName
            ? [new ProtoHubCloudFilter { IndexName = BrokerNameIndex, IndexValue = brokerName }]
            : []);
    }

    private static string BrokerName(TDomainObject domainObject) => domainObject switch
    {
        CIdCloudWatchlist watchlist => watchlist.BrokerName,
        CIdCloudWatchlistOrder order => order.BrokerName,
        _ => null
    };
}
