/*
 * Runs one update operation for the proxy list repository of a server. Updates are started through
 * OnTick by a thirty-minute timer and by each foreground activation. Each update first waits for
 * the network provider's connected task, then asks the repository to refresh its cache or download
 * a new list. Subclasses choose the repository type and supply the dependencies.
 */
using System;
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Core.Tools.Timers.ActiveStateMainThreadTimer;
using Mobile.Domain.Async;
using Mobile.Infrastructure.Application.States;
using Mobile.Infrastructure.Network;
using Mobile.Infrastructure.Server.Connections.BestProxy;

namespace Mobile.Infrastructure.Connection.BestProxy.Core
{
    /// <summary>
    /// Keeps a server's proxy list fresh while the app is in use: every UpdateInterval, and each
    /// time the app comes to the foreground, the repository refreshes its cache or downloads a new
    /// list, once the network is connected. One update runs at a time.
    /// </summary>
    public abstract class BpaBackgroundUpdateDaemon<TProxyListRepository> : IDisposable
        where TProxyListRepository : IProxyListRepository
    {
        public static readonly TimeSpan UpdateInterval = TimeSpan.FromMinutes(30);

        private readonly IProxyListRepositoryProvider<TProxyListRepository> _proxyListRepositoryProvider;
        private readonly INetworkStateBecomesConnectedProvider _networkStateBecomesConnectedProvider;
        private readonly IForegroundApplicationState _foregroundApplicationState;
        private readonly ISingularAsyncOperation _updateOperation;
        private readonly IActiveStateMainThreadTimer _timer;

        protected BpaBackgroundUpdateDaemon(
            IProxyListRepositoryProvider<TProxyListRepository> proxyListRepositoryProvider,
            ISingularAsyncOperationFactory singularAsyncOperationFactory,
            INetworkStateBecomesConnectedProvider networkStateBecomesConnectedProvider,
            IActiveStateMainThreadTimerFactory activeStateMainThreadTimerFactory,
            IForegroundApplicationState foregroundApplicationState)
        {
            _proxyListRepositoryProvider = proxyListRepositoryProvider;
            _networkStateBecomesConnectedProvider = networkStateBecomesConnectedProvider;
            _foregroundApplicationState = foregroundApplicationState;
            // Wraps UpdateAsync so that IsCompleted, Start and Cancel refer to a single run. The
            // name is the concrete subclass's type name plus ".Update".
            _updateOperation = singularAsyncOperationFactory.Create(GetType().Name + ".Update", UpdateAsync);

            _timer = activeStateMainThreadTimerFactory.Create();
            _timer.Interval = UpdateInterval;
            _timer.Tick += OnTick;
            // Both triggers are attached in the constructor, so the daemon is active as soon as it
            // is built.
            _timer.Start();

            _foregroundApplicationState.Activated += OnTick;
        }

        public void Dispose()
        {
            // The triggers are detached before the operation is cancelled, so no tick can start a
            // new update after the cancel.
            _foregroundApplicationState.Activated -= OnTick;
            _timer.Tick -= OnTick;
            _timer.Dispose();
            _updateOperation.Cancel();
            _updateOperation.Dispose();
        }

        private void OnTick()
        {
            // A trigger that arrives while an update is running is dropped, not queued. For
            // example, a foreground activation ten minutes into a long update does nothing, and
            // the next chance is the following tick or activation.
            if (_updateOperation.IsCompleted)
            {
                _updateOperation.Start();
            }
        }

        private async Task UpdateAsync(IPublicCancellationToken cancellationToken)
        {
            var becomesConnected = _networkStateBecomesConnectedProvider.BecomesConnected;
            if (!becomesConnected.IsCompleted)
            {
                // A Task.Delay with an infinite timeout ends only when the token is cancelled, so
                // this waits for either a connection or cancellation. WhenAny does not rethrow the
                // cancelled delay, which is why the explicit check below is needed.
                await Task.WhenAny(becomesConnected, Task.Delay(System.Threading.Timeout.Infinite, cancellationToken.SystemThreadingToken));
            }

            if (cancellationToken.IsCanceled)
            {
                return;
            }

            await _proxyListRepositoryProvider.Repository.UpdateCacheOrDownloadNewListAsync(cancellationToken);
        }
    }
}
