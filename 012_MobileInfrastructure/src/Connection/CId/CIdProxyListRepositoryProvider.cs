/*
 * Provides the CId proxy list repository through a Lazy wrapper, so the repository is created only
 * when its value is first read.
 */
using System;
using Core.Container;
using Mobile.Infrastructure.Connection.BestProxy.Core;
using Mobile.Infrastructure.Server.Connections.BestProxy;
using Mobile.Infrastructure.Server.Connections.CId;

namespace Mobile.Infrastructure.Connection.CId
{
	[Export(typeof(IProxyListRepositoryProvider<ICIdProxyListRepository>))]
	public sealed class CIdProxyListRepositoryProvider : ProxyListRepositoryProvider<ICIdProxyListRepository>
	{
		public CIdProxyListRepositoryProvider(
			Lazy<ICIdProxyListRepository> newProxyListRepository
		) : base(newProxyListRepository)
		{
		}
	}
}
