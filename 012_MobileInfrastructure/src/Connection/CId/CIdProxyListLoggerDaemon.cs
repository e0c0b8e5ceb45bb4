/*
 * Writes the current CId proxy list into a log buffer for the generic logger daemon. LogProxies
 * appends a header, then one FormatForLog line for each proxy in the order of the best-proxy
 * sequence, and closes with a blank line.
 */
using System.Text;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Connection;
using Mobile.Infrastructure.Connection.BestProxy.Core;
using Mobile.Infrastructure.Server.Connections.BestProxy;
using Mobile.Infrastructure.Server.Connections.CId;

namespace Mobile.Infrastructure.Connection.CId
{
	[Export]
	public class CIdProxyListLoggerDaemon : ProxyListLoggerDaemon<ICIdProxyListRepository>
	{
		public CIdProxyListLoggerDaemon(
			IProxyListRepositoryProvider<ICIdProxyListRepository> proxyListRepositoryProvider,
			IBuildConfiguration buildConfiguration
		)
			: base(proxyListRepositoryProvider, buildConfiguration)
		{
		}

		protected override async Task LogProxies(StringBuilder stringBuilder)
		{
			stringBuilder.AppendLine("Current BPA Cid proxy list:");

			// Passing PublicCancellationToken.None means this wait cannot be cancelled. Building
			// the sequence can first wait for a cache update or a download, so writing the log may
			// take as long as those do.
			var sequence = await ProxyListRepository.CreateBestProxySequenceAsync(PublicCancellationToken.None);
			foreach (var proxy in sequence)
				stringBuilder.AppendLine(FormatForLog(proxy));

			stringBuilder.AppendLine();
		}
	}
}
