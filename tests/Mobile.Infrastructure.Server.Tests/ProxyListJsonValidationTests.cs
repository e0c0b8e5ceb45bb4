/*
 * Reads proxy lists with System.Text.Json into JsonProxyCloudConfiguration and runs
 * JsonProxyCloudConfigurationValidator over them. The JSON keys (hostname, ipaddr, force_ip, envs,
 * env_type) are expected to land on HostName, IPAddress, ForceIp and ProxyEnvironments. Validation
 * either returns quietly or throws ArgumentException, so a test of a good list passes just by not
 * throwing.
 */
using System.Text.Json;
using Mobile.Infrastructure.Server.Connections.BestProxy.Json;

namespace Mobile.Infrastructure.Server.Tests;

public class ProxyListJsonValidationTests
{
    private const string GoodList = """
        {
          "date": 1700000000000,
          "clientip": "10.0.0.7",
          "proxies": [
            { "friendly_name": "Proxy A", "hostname": "proxy-a.example.test", "ipaddr": "10.0.0.1", "priority": 1, "force_ip": false,
              "envs": [ { "env_type": "live", "env_name": "live1" }, { "env_type": "demo", "env_name": "demo1" } ] },
            { "friendly_name": "Proxy B", "hostname": "proxy-b.example.test", "ipaddr": "10.0.0.2", "priority": 2, "force_ip": true,
              "envs": [ { "env_type": "demo", "env_name": "demo1" } ] }
          ]
        }
        """;

    /// <summary>
    /// Both entries share the host name but differ in IP address and priority, so only the host
    /// name can cause the rejection.
    /// </summary>
    private const string ListWithDuplicateHost = """
        {
          "date": 1700000000000,
          "proxies": [
            { "friendly_name": "Proxy A", "hostname": "proxy.example.test", "ipaddr": "10.0.0.1", "priority": 1 },
            { "friendly_name": "Proxy A copy", "hostname": "proxy.example.test", "ipaddr": "10.0.0.3", "priority": 2 }
          ]
        }
        """;

    /// <summary>
    /// The null-forgiving operator covers Deserialize returning null for a JSON null literal; every
    /// input here is an object.
    /// </summary>
    private static JsonProxyCloudConfiguration Parse(string json) => JsonSerializer.Deserialize<JsonProxyCloudConfiguration>(json)!;

    [Fact]
    public void A_good_list_parses_and_passes_validation()
    {
        var configuration = Parse(GoodList);

        new JsonProxyCloudConfigurationValidator().Validate(configuration);

        var proxies = configuration.ProxyList.ToArray();
        Assert.Equal(2, proxies.Length);
        Assert.Equal("proxy-a.example.test", proxies[0].HostName);
        Assert.Equal("10.0.0.2", proxies[1].IPAddress);
        Assert.True(proxies[1].ForceIp);
        // Environments keep their JSON order: live comes before demo for Proxy A.
        Assert.Equal(["live", "demo"], proxies[0].ProxyEnvironments.Select(environment => environment.EnvironmentType));
    }

    [Fact]
    public void A_list_with_a_duplicate_host_is_rejected()
    {
        var configuration = Parse(ListWithDuplicateHost);

        var exception = Assert.Throws<ArgumentException>(() => new JsonProxyCloudConfigurationValidator().Validate(configuration));
        Assert.Contains("same host name", exception.Message);
    }

    [Fact]
    public void A_list_of_proxies_with_only_ip_addresses_passes_validation()
    {
        var configuration = Parse("""
            {
              "date": 1700000000000,
              "proxies": [
                { "friendly_name": "Proxy A", "ipaddr": "10.0.0.1", "priority": 1 },
                { "friendly_name": "Proxy B", "ipaddr": "10.0.0.2", "priority": 2 }
              ]
            }
            """);

        // Neither proxy has a host name, so passing shows that two absent host names are not
        // counted as duplicates of each other.
        new JsonProxyCloudConfigurationValidator().Validate(configuration);
    }
}
