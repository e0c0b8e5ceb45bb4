/*
 * Adds no members; it only gives IBestProxyEventSource a distinct type.
 */
using Mobile.Domain.Connection.NewBPA;

namespace Mobile.Infrastructure.Connection.CId
{
	public interface ICIdBestProxyEventSource : IBestProxyEventSource
	{
	}
}
