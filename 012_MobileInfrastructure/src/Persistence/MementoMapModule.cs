using Core.Mapper.Configuration;
using Mobile.Infrastructure.Persistence.Mementoes;

namespace Mobile.Infrastructure.Persistence;

/// <summary>
/// The maps of the persistence layer's own mementoes: the storage version and the cached trading
/// accounts.
/// </summary>
public class MementoMapModule : MapModule
{
	public MementoMapModule()
	{
		Register(() => new VersionMementoMap());
		Register(() => new CidTraderAccountsMementoMap());
	}
}
