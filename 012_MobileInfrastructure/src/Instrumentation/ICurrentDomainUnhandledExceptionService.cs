/*
 * Exposes one event that carries an Exception to subscribers.
 */
using System;

namespace Mobile.Infrastructure.Instrumentation
{
    public interface ICurrentDomainUnhandledExceptionService
    {
        event Action<Exception> UnhandledException;
    }
}
