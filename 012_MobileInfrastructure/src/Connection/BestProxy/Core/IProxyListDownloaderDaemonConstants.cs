/*
 * Exposes one read-only TimeSpan, LoadDelay, as an injectable setting.
 */
using System;

namespace Mobile.Infrastructure.Connection.BestProxy.Core
{
    public interface IProxyListDownloaderDaemonConstants
    {
        TimeSpan LoadDelay { get; }
    }
}
