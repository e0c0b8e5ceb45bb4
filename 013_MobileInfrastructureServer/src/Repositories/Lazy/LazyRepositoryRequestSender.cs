/*
 * Holds back a server request until a caller asks for it, then sends at once if the communicator
 * is ready and again on each readiness change that leaves it ready; the factory builds a new
 * request on every send.
 */
using System;
using Mobile.Domain.Connection;

namespace Mobile.Infrastructure.Server.Repositories.Lazy;

public class LazyRepositoryRequestSender<TRequest> : ILazyRepositoryRequestSender
{
    private readonly Func<TRequest> _requestFactory;
    private readonly IServerCommunicator _serverCommunicator;
    private bool _requestedAtLeastOnce;

    public LazyRepositoryRequestSender(Func<TRequest> requestFactory,
        IServerCommunicator serverCommunicator)
    {
        _requestFactory = requestFactory;
        _serverCommunicator = serverCommunicator;
        // The subscription enables resends after reconnects, and Dispose must remove it.
        _serverCommunicator.IsReadyChanged += TryToSendRequest;
    }

    public void SendRequestIfNeeded()
    {
        // Repeat calls do nothing here; later sends come only from readiness events.
        if (_requestedAtLeastOnce)
        {
            return;
        }

        _requestedAtLeastOnce = true;
        TryToSendRequest();
    }

    private void TryToSendRequest()
    {
        if (_serverCommunicator.IsReady && _requestedAtLeastOnce)
        {
            var request = _requestFactory();
            _serverCommunicator.SendRequestWithoutSubscription(request);
        }
    }

    public void Dispose()
    {
        _serverCommunicator.IsReadyChanged -= TryToSendRequest;
    }
}
