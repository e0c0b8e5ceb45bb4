using System;
using Core.Container;
using Core.Mapper;
using Core.Mapper.Configuration;
using Mobile.Domain.Persistence;

namespace Mobile.Infrastructure.Persistence;

/// <summary>
/// Translates the app's root mementoes with the app's map container; the identities map says
/// which memento type an identity names.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IStorageTranslator))]
public sealed class MobileStorageTranslator : StorageTranslator
{
    private readonly IMementoesIdentityMap _mementoesIdentityMap;

    public MobileStorageTranslator(IMapContainer mapContainer, IMementoesIdentityMap mementoesIdentityMap)
        : base(mapContainer)
    {
        _mementoesIdentityMap = mementoesIdentityMap;
    }

    protected override Type GetMementoType(string identity) =>
        _mementoesIdentityMap.TryGetMementoType(identity, out var type) ? type : null;
}
