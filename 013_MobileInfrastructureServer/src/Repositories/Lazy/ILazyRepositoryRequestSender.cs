/*
 * Contract for a disposable object that sends a request once asked.
 */
using System;

namespace Mobile.Infrastructure.Server.Repositories.Lazy;

public interface ILazyRepositoryRequestSender : IDisposable
{
    void SendRequestIfNeeded();
}
