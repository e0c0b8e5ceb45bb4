// Stand-in for the proxy list service (ServerPlistUrl /cs/broker/plist, CidPlistUrl /cid/broker/plist): JSON in the
// shape of 013's JsonProxyCloudConfiguration ({date, proxies:[{friendly_name, hostname, ipaddr, priority, force_ip, envs}], clientip}).
using System.Net;
using System.Text.Json;

namespace Servers;

public static class ProxyLists
{
	public static string Json(string host, string friendlyName, IPAddress client)
	{
		var isAddress = IPAddress.TryParse(host, out _);
		var proxy = new Dictionary<string, object>
		{
			["friendly_name"] = friendlyName,
			["priority"] = 1,
			["force_ip"] = isAddress,
			["envs"] = new[] { new { env_type = "demo", env_name = "demo" }, new { env_type = "live", env_name = "live" } },
		};
		if (isAddress) proxy["ipaddr"] = host; else proxy["hostname"] = host;
		return JsonSerializer.Serialize(new Dictionary<string, object>
		{
			["date"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
			["proxies"] = new[] { proxy },
			["clientip"] = client?.MapToIPv4().ToString() ?? "",
		});
	}
}
