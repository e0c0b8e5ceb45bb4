/*
 * Describes a proxy; IPAddress, ErrorsCount and HostResolved have setters, and the rest are
 * read-only.
 */
namespace Mobile.Domain.Connection
{
	public interface IProxyInfo
	{
		string HostName { get; }
		string IPAddress { get; set; }
		bool ForceIp { get; }
		string FriendlyName { get; }
		ProxyEnvironment[] ProxyEnvironments { get; }
		int ErrorsCount { get; set; }
		int Priority { get; }
		bool HostResolved { get; set; }
	}
}
