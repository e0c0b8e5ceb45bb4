/*
 * Is told about each sent request together with its IServerRequest handle; it is disposable, so
 * its owner must dispose it.
 */
using System;
using Mobile.Domain.Connection;

namespace Mobile.Connection.Connection.Services
{
    public interface ICriticalRequestsTimeoutService : IDisposable
    {
        void OnRequestSent(object request, IServerRequest serverRequest);
    }
}
