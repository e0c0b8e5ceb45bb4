/*
 * Turns a derived daemon's Start calls into one delayed list request, run through a singular async
 * operation created in the constructor. That operation calls RequestDownloadAsync with its own
 * cancellation token. The method waits, then calls RaiseDownloadList on the event source. Start,
 * Dispose and the request all share the _disposed flag, so after Dispose no new start is made and
 * a request that has already finished waiting raises nothing.
 */
using System;
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Mobile.Domain.Async;
using Mobile.Domain.Connection.NewBPA;

namespace Mobile.Infrastructure.Connection.BestProxy.Core
{
    /// <summary>
    /// Asks for a fresh proxy list a while after each start: Start waits LoadDelay and then raises
    /// the event source's download request. A start while one is waiting does not queue another,
    /// and disposing cancels a pending request.
    /// </summary>
    public abstract class ProxyListDownloaderDaemon<TBestProxyEventSource> : IDisposable
        where TBestProxyEventSource : IBestProxyEventSource
    {
        private readonly IProxyListDownloaderDaemonConstants _constants;
        private readonly TBestProxyEventSource _eventSource;
        private readonly ISingularAsyncOperation _requestDownloadOperation;
        private bool _disposed;

        protected ProxyListDownloaderDaemon(
            IProxyListDownloaderDaemonConstants constants,
            TBestProxyEventSource eventSource,
            ISingularAsyncOperationFactory singularAsyncOperationFactory)
        {
            _constants = constants;
            _eventSource = eventSource;
            // Named after the runtime type, so the operation's name shows which derived daemon
            // owns it.
            _requestDownloadOperation = singularAsyncOperationFactory.Create(GetType().Name + ".RequestDownload", RequestDownloadAsync);
        }

        protected void Start()
        {
            if (_disposed)
            {
                return;
            }

            _requestDownloadOperation.Start();
        }

        public virtual void Dispose()
        {
            if (_disposed)
            {
                return;
            }

            _disposed = true;
            // Cancel comes before Dispose so that a running delay is ended through its token
            // first.
            _requestDownloadOperation.Cancel();
            _requestDownloadOperation.Dispose();
        }

        private async Task RequestDownloadAsync(IPublicCancellationToken cancellationToken)
        {
            try
            {
                await Task.Delay(_constants.LoadDelay, cancellationToken.SystemThreadingToken);
            }
            catch (OperationCanceledException)
            {
                // A cancelled wait ends the request without asking for a list.
                return;
            }

            // Checked again because cancellation or Dispose may happen after the delay completed
            // but before this line runs.
            if (cancellationToken.IsCanceled || _disposed)
            {
                return;
            }

            _eventSource.RaiseDownloadList();
        }
    }
}
