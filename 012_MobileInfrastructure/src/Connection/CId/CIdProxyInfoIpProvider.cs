/*
 * Specializes the generic proxy-info IP provider for the CId proxy list repository and passes the
 * repository provider and a task completion source service to the base. It is exported under the
 * generic interface closed over ICIdProxyListRepository.
 */
using Core.Container;
using Core.Tools.TimeoutHelpers;
using Mobile.Domain.Connection;
using Mobile.Infrastructure.Connection.BestProxy.Core;
using Mobile.Infrastructure.Server.Connections.BestProxy;
using Mobile.Infrastructure.Server.Connections.CId;

namespace Mobile.Infrastructure.Connection.CId
{
	[Export(typeof(IProxyInfoIpProvider<ICIdProxyListRepository>))]
	public class CIdProxyInfoIpProvider : ProxyInfoIpProvider<ICIdProxyListRepository>
	{
		public CIdProxyInfoIpProvider(
			IProxyListRepositoryProvider<ICIdProxyListRepository> proxyListRepository,
			ITaskCompletionSourceService taskCompletionSourceService
		)
			: base(proxyListRepository, taskCompletionSourceService)
		{
		}
	}
}
