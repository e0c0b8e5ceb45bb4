using System;

namespace Mobile.Infrastructure.Server.Repositories.Lazy;

public interface ILazyRepositoryRequestSenderFactory
{
    /// <summary>
    /// Creates a sender that owns a readiness subscription until disposed.
    /// Takes a request factory rather than a ready request object.
    /// </summary>
    ILazyRepositoryRequestSender Create<TRequest>(Func<TRequest> requestFactory);
}
