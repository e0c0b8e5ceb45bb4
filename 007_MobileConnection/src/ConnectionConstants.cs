/*
 * Shared timing values for latency measuring, plist downloads and retries, proxy list polling,
 * heartbeats and DNS lookups, plus a default client IP string.
 */
using System;
using Core.Tools.Extensions;

namespace Mobile.Connection
{
	public static class ConnectionConstants
	{
		public static readonly TimeSpan FirstLatencyMeasureTimeout = 3.Seconds();
		public static readonly TimeSpan SecondLatencyMeasureTimeout = 10.Seconds();
		public static readonly TimeSpan DownloadPlistTimeout = 5.Seconds();
		public static readonly TimeSpan DownloadPlistRetryDelay = 3.Seconds();
		public static readonly TimeSpan ProxyListRequestInterval = 10.Minutes();
		public static readonly TimeSpan HeartbeatInterval = 60.Seconds();
		public static readonly TimeSpan DnsGetHostEntryDefaultTimeOut = 400.Milliseconds();
		/// <summary>
		/// The all-zero IPv4 address, kept as a string.
		/// </summary>
		public const string DefaultClientIp = "0.0.0.0";
	}
}
