using Core.Mapper.Configuration;
using Mobile.Domain.Persistence;

namespace Mobile.Domain
{
    /// <summary>
    /// The maps of the stored pieces that several mementoes share: colours, proxy and plant
    /// connection details and the invite app's name.
    /// </summary>
    public class CommonMapModule : MapModule
    {
        public CommonMapModule()
        {
            Register(() => new ColorMementoMap());
            Register(() => new InviteAppNameMementoMap());
            Register(() => new PlantConnectionInfoMementoMap());
            Register(() => new ProxyConnectionsInfoMementoMap());
            Register(() => new ProxyConnectionsCollectionMementoMap());
        }
    }
}
