
namespace Mobile.Infrastructure.Connection.CId
{
	public interface ICIdBpaUrlProvider
	{
		string ProxyListUrl { get; }
	}
}
