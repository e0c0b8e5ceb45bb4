/*
 * Registers the shared BestProxyEventSource behaviour under both the CId-specific and the general
 * best-proxy event source interfaces.
 */
using Core.Container;
using Mobile.Domain.Connection.NewBPA;
using Mobile.Infrastructure.Server.Connections.CId;

namespace Mobile.Infrastructure.Connection.CId
{
	[Export(typeof(ICIdBestProxyEventSource), typeof(IBestProxyEventSource))]
	public class CIdBestProxyEventSource : BestProxyEventSource, ICIdBestProxyEventSource
	{
	}
}
