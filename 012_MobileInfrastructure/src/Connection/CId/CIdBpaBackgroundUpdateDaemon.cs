/*
 * Binds the generic background update daemon to the CId proxy list repository. All of its
 * behaviour lives in BpaBackgroundUpdateDaemon. The base receives the CId repository provider, a
 * singular async operation factory, the signal that the network has become connected, an
 * active-state main-thread timer factory and the foreground application state, and every argument
 * is passed through unchanged.
 */
using Core.Container;
using Core.Tools.Timers.ActiveStateMainThreadTimer;
using Mobile.Domain.Async;
using Mobile.Infrastructure.Connection.BestProxy.Core;
using Mobile.Infrastructure.Server.Connections.BestProxy;
using Mobile.Infrastructure.Application.States;
using Mobile.Infrastructure.Network;
using Mobile.Infrastructure.Server.Connections.CId;

namespace Mobile.Infrastructure.Connection.CId
{
	[Export]
	public sealed class CIdBpaBackgroundUpdateDaemon : BpaBackgroundUpdateDaemon<ICIdProxyListRepository>
	{
		public CIdBpaBackgroundUpdateDaemon(
			IProxyListRepositoryProvider<ICIdProxyListRepository> proxyListRepositoryProvider,
			ISingularAsyncOperationFactory singularAsyncOperationFactory,
			INetworkStateBecomesConnectedProvider networkStateBecomesConnectedProvider,
			IActiveStateMainThreadTimerFactory activeStateMainThreadTimerFactory,
			IForegroundApplicationState foregroundApplicationState
		)
			: base(
				proxyListRepositoryProvider,
				singularAsyncOperationFactory,
				networkStateBecomesConnectedProvider,
				activeStateMainThreadTimerFactory,
				foregroundApplicationState
			)
		{
		}
	}
}
