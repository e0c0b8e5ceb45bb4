/*
 * Resolves a host name to its IP addresses as strings through Dns.GetHostEntryAsync and logs the
 * comma-joined result. Any exception thrown inside the try is logged as a warning and returned as
 * an empty array, so callers get an empty sequence instead of an error.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;

namespace Mobile.Infrastructure.Connection.BestProxy
{
	[Export(typeof(IDnsResolver))]
	public sealed class DnsResolver : IDnsResolver
	{
		private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(DnsResolver));

		public async Task<IEnumerable<string>> GetIPAddressListAsync(string hostName)
		{
			try
			{
				IPHostEntry entry = await Dns.GetHostEntryAsync(hostName);
				// A null host entry gives an empty array rather than null, and each address is
				// rendered with IPAddress.ToString in the order the resolver returned it.
				string[] selected = entry == null
					? System.Array.Empty<string>()
					: entry.AddressList
						.Select(a => a.ToString())
						.ToArray();

				string result = string.Join(",", selected);
				_logger.Info($"Dns for {hostName} resolved as: `{result}`");

				return selected;
			}
			catch (System.Exception e)
			{
				_logger.Warn(e, null);
				return System.Array.Empty<string>();
			}
		}
	}
}
