/*
 * Builds the hub cloud request messages for one object type, stamping every request with the type
 * given at construction. Create and Update carry the object's key, its serialized proto data and
 * index filters from the supplied function. Update and Remove also carry the object's version.
 * GetAll carries only the type, and Search carries the type plus the given filters.
 */
using System.IO;
using Core.Protobuf.CId.Messages;
using Core.Protobuf.Common;
using Mobile.Domain.CId.Watchlist;
using Mobile.Infrastructure.Server.Connection.CId.Translators;

namespace Mobile.Infrastructure.Server.Connection.CId.HubCloudRequestCreator;

/// <summary>
/// The hub cloud requests for one object type: the object's data is its proto form, serialized; the index lets the
/// server find it by the given filters (the watchlist objects are searched by broker name).
/// </summary>
public sealed class CIdCloudRequestCreator<TDomainObject> : ICIdCloudRequestCreator<TDomainObject> where TDomainObject : CIdCloudObject
{
    private readonly ProtoHubCloudObjectType _type;
    private readonly ICIdCloudDomainToProtoTranslator<TDomainObject> _translator;
    /// <summary>
    /// This function is called on each Create or Update to produce the index entries sent with the
    /// object.
    /// </summary>
    private readonly Func<TDomainObject, IEnumerable<ProtoHubCloudFilter>> _index;

    public CIdCloudRequestCreator(ProtoHubCloudObjectType type, ICIdCloudDomainToProtoTranslator<TDomainObject> translator,
        Func<TDomainObject, IEnumerable<ProtoHubCloudFilter>> index)
    {
        _type = type;
        _translator = translator;
        _index = index;
    }

    public ProtoHubCloudGetAllReq GetAll() => new() { Type = _type };

    public ProtoHubCloudSearchReq Search(IEnumerable<ProtoHubCloudFilter> filter)
    {
        var request = new ProtoHubCloudSearchReq { Type = _type };
        // The filters are copied into the request as given, and an empty sequence gives a search
        // with no filters.
        request.Filter.AddRange(filter);
        return request;
    }

    public ProtoHubCloudCreateReq Create(TDomainObject domainObject)
    {
        var request = new ProtoHubCloudCreateReq { Type = _type, Key = domainObject.Key, Data = ToData(domainObject) };
        request.Index.AddRange(_index(domainObject));
        return request;
    }

    public ProtoHubCloudUpdateReq Update(TDomainObject domainObject)
    {
        // The version is sent as the domain object holds it; building the request does not change
        // it.
        var request = new ProtoHubCloudUpdateReq { Type = _type, Key = domainObject.Key, Version = domainObject.Version, Data = ToData(domainObject) };
        request.Index.AddRange(_index(domainObject));
        return request;
    }

    /// <summary>
    /// Remove takes the base CIdCloudObject, so it reads only the key and version; the type always
    /// comes from this creator.
    /// </summary>
    public ProtoHubCloudRemoveReq Remove(CIdCloudObject domainObject) => new() { Type = _type, Key = domainObject.Key, Version = domainObject.Version };

    private byte[] ToData(TDomainObject domainObject)
    {
        // The proto form is serialized into a memory stream and copied out as an array. The stream
        // is disposed when the method returns.
        using var stream = new MemoryStream();
        ThreadSafeProtoSerializer.Serialize(stream, _translator.ToProto(domainObject));
        return stream.ToArray();
    }
}
