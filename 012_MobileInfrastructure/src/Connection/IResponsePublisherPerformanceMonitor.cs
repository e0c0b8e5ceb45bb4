/*
 * Declares paired hooks around handling a response; only the after hook receives the response
 * Type.
 */
using System;

namespace Mobile.Infrastructure.Connection
{
    public interface IResponsePublisherPerformanceMonitor
    {
        void BeforeResponseHandled();
        void AfterResponseHandled(Type responseType);
    }
}
