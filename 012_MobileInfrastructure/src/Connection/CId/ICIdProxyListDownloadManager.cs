/*
 * Extends IProxyListDownloadManager without adding any members of its own.
 */
using Mobile.Infrastructure.Connection.BestProxy;

namespace Mobile.Infrastructure.Connection.CId
{
	public interface ICIdProxyListDownloadManager : IProxyListDownloadManager
	{
	}
}
