using Core.Mapper.Configuration;
using Mobile.Infrastructure.Server.ChartSource.Cache;
using Mobile.Infrastructure.Server.Connection.CId.Authentication;
using Mobile.Infrastructure.Server.Connection.CId.Watchlist;
using Mobile.Infrastructure.Server.PersistingMechanism.Mappings;
using Mobile.Infrastructure.Server.PersistingMechanism.Mappings.Hub.Alerts;

namespace Mobile.Infrastructure.Server.PersistingMechanism
{
	/// <summary>
	/// The memento maps of the server side: account-server login, last logged-in users and their
	/// trading accounts, margin call values and the chart cache's file names.
	/// </summary>
	public class ServerMementoMapModule : MapModule
	{
		public ServerMementoMapModule()
		{
			Register(() => new CIdLoginMementoMap());
			Register(() => new LastLoggedUserMementoMap());
			Register(() => new CIdTraderAccountMementoMap());
			Register(() => new CIdMarginCallValuesMementoMap());
			Register(() => new ChartSourceFileCachePathProviderMementoMap());
			Register(() => new WatchlistCollectionStateRootMementoMap());
		}
	}
}
