/*
 * Exposes the two latency-measure timeouts and the proxy-list download timeout and retry delay by
 * forwarding each property to its ConnectionConstants value, so consumers read them through the
 * settings interface.
 */
using Core.Container;
using Mobile.Connection;

namespace Mobile.Infrastructure.Connection.BestProxy
{
	[Export(typeof(IProxyListDownloadManagerSettingsProvider))]
	public sealed class ProxyListDownloadManagerSettingsProvider : IProxyListDownloadManagerSettingsProvider
	{
		public System.TimeSpan FirstTimeout => ConnectionConstants.FirstLatencyMeasureTimeout;
		public System.TimeSpan SecondTimeout => ConnectionConstants.SecondLatencyMeasureTimeout;
		public System.TimeSpan DownloadPlistTimeout => ConnectionConstants.DownloadPlistTimeout;
		public System.TimeSpan DownloadPlistDelay => ConnectionConstants.DownloadPlistRetryDelay;
	}
}
