/*
 * Builds lazy request senders that share the one injected server communicator; each sender
 * subscribes to that communicator's readiness event, so callers must dispose it to unsubscribe.
 */
using System;
using Core.Container;
using Mobile.Domain.Connection;

namespace Mobile.Infrastructure.Server.Repositories.Lazy;

[Export(InstanceKind.Transient, typeof(ILazyRepositoryRequestSenderFactory))]
public class LazyRepositoryRequestSenderFactory : ILazyRepositoryRequestSenderFactory
{
    private readonly IServerCommunicator _serverCommunicator;

    public LazyRepositoryRequestSenderFactory(IServerCommunicator serverCommunicator)
    {
        _serverCommunicator = serverCommunicator;
    }

    public ILazyRepositoryRequestSender Create<TRequest>(Func<TRequest> requestFactory)
    {
        return new LazyRepositoryRequestSender<TRequest>(requestFactory, _serverCommunicator);
    }
}
