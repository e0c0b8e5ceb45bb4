/*
 * Mapper configuration for this application that registers six mapping modules with the shared
 * MapContainer base.
 */
using Core.Container;
using Core.Mapper.Configuration;
using Mobile.Domain;
using Mobile.Infrastructure.Server.PersistingMechanism;
using Mobile.ViewModels.Persistence;

namespace Mobile.Infrastructure.Persistence;

[Export(typeof(IMapContainer))]
public class MapContainer : Core.Mapper.Configuration.MapContainer
{
    public MapContainer()
    {
        // Each module is registered in the constructor, so every mapping is in place as soon as
        // the container is created.
        RegisterModule<MobileInfrastructureMapModule>();
        RegisterModule<MobileViewModelsMapModule>();
        RegisterModule<MobileDomainMapModule>();
        RegisterModule<CommonMapModule>();
        RegisterModule<ServerMementoMapModule>();
        RegisterModule<MementoMapModule>();
    }
}
