/*
 * Starts the generic proxy list downloader daemon each time the CId main connection reports a
 * login. The constructor subscribes to LoggedIn, and Dispose disposes the base first and then
 * unsubscribes, so the status provider stops holding this daemon.
 */
using Core.Container;
using Mobile.Domain.Async;
using Mobile.Domain.Connection;
using Mobile.Infrastructure.Connection.BestProxy;
using Mobile.Infrastructure.Connection.BestProxy.Core;
using Mobile.Infrastructure.Server.Connections.CId;

namespace Mobile.Infrastructure.Connection.CId
{
	[Export]
	public sealed class CIdProxyListDownloaderDaemon : ProxyListDownloaderDaemon<ICIdBestProxyEventSource>
	{
		private readonly ICIdMainConnectionStatusProvider _connectionStatusProvider;

		public CIdProxyListDownloaderDaemon(
			ICIdMainConnectionStatusProvider connectionStatusProvider,
			IProxyListDownloaderDaemonConstants constants,
			ICIdBestProxyEventSource eventSource,
			ISingularAsyncOperationFactory singularAsyncOperationFactory
			)
			: base(
				constants,
				eventSource,
				singularAsyncOperationFactory
				)
		{
			_connectionStatusProvider = connectionStatusProvider;

			_connectionStatusProvider.LoggedIn += OnLoggedIn;
		}

		/// <summary>
		/// The event arguments are ignored, and each repeated login calls Start again, so what
		/// happens when the daemon is already running is left to the base.
		/// </summary>
		private void OnLoggedIn(CIdLoggedInEventArgs evtArgs)
		{
			Start();
		}

		public override void Dispose()
		{
			base.Dispose();
			_connectionStatusProvider.LoggedIn -= OnLoggedIn;
		}
	}
}
