/*
 * Exposes four read-only TimeSpan settings: a first and a second timeout, a Plist download timeout
 * and a Plist download delay.
 */
using System;

namespace Mobile.Infrastructure.Connection.BestProxy
{
    public interface IProxyListDownloadManagerSettingsProvider
    {
        TimeSpan FirstTimeout { get; }
        TimeSpan SecondTimeout { get; }
        TimeSpan DownloadPlistTimeout { get; }
        TimeSpan DownloadPlistDelay { get; }
    }
}
