/*
 * Pairs one proxy configuration for CId with one for the server.
 */
namespace Mobile.Domain.Connection
{
	public interface IProxyListsBuildConfiguration
	{
		IProxyConfiguration CidProxyConfiguration { get; }
		IProxyConfiguration ServerProxyConfiguration { get; }
	}
}
