/*
 * Holds proxy entries, their generation time and a client IP string.
 */
namespace Mobile.Domain.Connection;

public interface IProxyConfiguration
{
	IProxyInfo[] ProxyInfos { get; }
		
	System.DateTime GenerationTime { get; }

	string ClientIp { get; }
}
