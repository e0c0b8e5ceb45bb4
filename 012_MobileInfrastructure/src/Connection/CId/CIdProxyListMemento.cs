/*
 * Holds the persisted CId proxy list as a list of proxy info mementos, and its class map stores
 * that list as a collection under the Proxies name.
 */
using System.Collections.Generic;
using Core.Mapper;
using Core.Mapper.Configuration;
using Mobile.Domain.Persistence;
using Mobile.Infrastructure.Connection.BestProxy.Core;

namespace Mobile.Infrastructure.Connection.CId
{
	public class CIdProxyListMemento : IProxyListMemento
	{
		/// <summary>
		/// A newly created memento starts with an empty list rather than null.
		/// </summary>
		public List<ServerProxyInfoMemento> Proxies { get; set; } = new List<ServerProxyInfoMemento>();
	}

	public class CIdProxyListMementoMap : ClassMap<CIdProxyListMemento>
	{
		public CIdProxyListMementoMap()
		{
			MapAsCollection(nameof(CIdProxyListMemento.Proxies), x => x.Proxies, (memento, proxies) => memento.Proxies = proxies);
		}
	}
}
