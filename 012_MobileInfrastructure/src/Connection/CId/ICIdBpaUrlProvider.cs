
/*
 * Extends IBpaUrlProvider with one read-only string, ProxyListUrl.
 */
namespace Mobile.Infrastructure.Connection.CId
{
	public interface ICIdBpaUrlProvider : BestProxy.IBpaUrlProvider
	{
		string ProxyListUrl { get; }
	}
}
