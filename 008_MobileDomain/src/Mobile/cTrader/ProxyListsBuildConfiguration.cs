/*
 * Builds two fixed proxy lists in the constructor and exposes them through get-only properties of
 * IProxyListsBuildConfiguration. Both lists hold the same ten named hosts in the same order, each
 * wrapped in a ProxyConfiguration with a tick-count timestamp and an empty string. The
 * CidProxyConfiguration entries carry no environments and their integers run straight through. The
 * ServerProxyConfiguration entries each list their environments, and their integers restart per
 * group. Every value is a literal, so changing a host means editing both lists.
 */
using System;
using Mobile.Domain.Connection;

namespace Mobile.cTrader;

public sealed class ProxyListsBuildConfiguration : IProxyListsBuildConfiguration
{
    /// <summary>
    /// Neither property has a setter, so the constructor is the only place they are assigned and
    /// the references stay fixed for the object's lifetime.
    /// </summary>
    public IProxyConfiguration CidProxyConfiguration { get; }
    public IProxyConfiguration ServerProxyConfiguration { get; }

    public ProxyListsBuildConfiguration()
    {
        // In this list only the two Beijing entries pass true and every environment list is empty.
        // The integer runs 1–2 for Beijing and 1–8 across the London and NY hosts. The DateTime is
        // built from a raw tick count, so it is identical on every run and has Unspecified kind.
        CidProxyConfiguration = new ProxyConfiguration(
            new DateTime(638901707157730000L),
            string.Empty,
            [
                new ProxyInfo(string.Empty, "Beijing-1", "accel-01.proxy.example", 1, true, []),
                new ProxyInfo(string.Empty, "Beijing-2", "accel-02.proxy.example", 2, true, []),
                new ProxyInfo(string.Empty, "London-101", "demo-uk-eqx-01.proxy.example", 1, false, []),
                new ProxyInfo(string.Empty, "London-102", "demo-uk-eqx-02.proxy.example", 2, false, []),
                new ProxyInfo(string.Empty, "London-103", "live-uk-eqx-01.proxy.example", 3, false, []),
                new ProxyInfo(string.Empty, "London-104", "live-uk-eqx-02.proxy.example", 4, false, []),
                new ProxyInfo(string.Empty, "NY-101", "demo-us-eqx-01.proxy.example", 5, false, []),
                new ProxyInfo(string.Empty, "NY-102", "demo-us-eqx-02.proxy.example", 6, false, []),
                new ProxyInfo(string.Empty, "NY-103", "live-us-eqx-01.proxy.example", 7, false, []),
                new ProxyInfo(string.Empty, "NY-104", "live-us-eqx-02.proxy.example", 8, false, [])
            ]);

        // The integers here restart by group: both Beijing entries use 1, demo London 1–2, live
        // London 1–2, demo NY 3–4 and live NY 3–4. Beijing-1 and the four demo- hosts carry the
        // single demo/demo environment. The other five, Beijing-2 and the four live- hosts, each
        // repeat the same seven live environments, live through live7, so adding one means editing
        // all five. Its timestamp is 1,120,000 ticks, or 0.112 seconds, after the Cid one.
        ServerProxyConfiguration = new ProxyConfiguration(
            new DateTime(638901707158850000L),
            string.Empty,
            [
                new ProxyInfo(string.Empty, "Beijing-1", "accel-01.proxy.example", 1, true,
                    [
                        new ProxyEnvironment("demo", "demo")
                    ]),
                new ProxyInfo(string.Empty, "Beijing-2", "accel-02.proxy.example", 1, true,
                    [
                        new ProxyEnvironment("live", "live"),
                        new ProxyEnvironment("live", "live2"),
                        new ProxyEnvironment("live", "live3"),
                        new ProxyEnvironment("live", "live4"),
                        new ProxyEnvironment("live", "live5"),
                        new ProxyEnvironment("live", "live6"),
                        new ProxyEnvironment("live", "live7")
                    ]),
                new ProxyInfo(string.Empty, "London-101", "demo-uk-eqx-01.proxy.example", 1, false,
                    [
                        new ProxyEnvironment("demo", "demo")
                    ]),
                new ProxyInfo(string.Empty, "London-102", "demo-uk-eqx-02.proxy.example", 2, false,
                    [
                        new ProxyEnvironment("demo", "demo")
                    ]),
                new ProxyInfo(string.Empty, "London-103", "live-uk-eqx-01.proxy.example", 1, false,
                    [
                        new ProxyEnvironment("live", "live"),
                        new ProxyEnvironment("live", "live2"),
                        new ProxyEnvironment("live", "live3"),
                        new ProxyEnvironment("live", "live4"),
                        new ProxyEnvironment("live", "live5"),
                        new ProxyEnvironment("live", "live6"),
                        new ProxyEnvironment("live", "live7")
                    ]),
                new ProxyInfo(string.Empty, "London-104", "live-uk-eqx-02.proxy.example", 2, false,
                    [
                        new ProxyEnvironment("live", "live"),
                        new ProxyEnvironment("live", "live2"),
                        new ProxyEnvironment("live", "live3"),
                        new ProxyEnvironment("live", "live4"),
                        new ProxyEnvironment("live", "live5"),
                        new ProxyEnvironment("live", "live6"),
                        new ProxyEnvironment("live", "live7")
                    ]),
                new ProxyInfo(string.Empty, "NY-101", "demo-us-eqx-01.proxy.example", 3, false,
                    [
                        new ProxyEnvironment("demo", "demo")
                    ]),
                new ProxyInfo(string.Empty, "NY-102", "demo-us-eqx-02.proxy.example", 4, false,
                    [
                        new ProxyEnvironment("demo", "demo")
                    ]),
                new ProxyInfo(string.Empty, "NY-103", "live-us-eqx-01.proxy.example", 3, false,
                    [
                        new ProxyEnvironment("live", "live"),
                        new ProxyEnvironment("live", "live2"),
                        new ProxyEnvironment("live", "live3"),
                        new ProxyEnvironment("live", "live4"),
                        new ProxyEnvironment("live", "live5"),
                        new ProxyEnvironment("live", "live6"),
                        new ProxyEnvironment("live", "live7")
                    ]),
                new ProxyInfo(string.Empty, "NY-104", "live-us-eqx-02.proxy.example", 4, false,
                    [
                        new ProxyEnvironment("live", "live"),
                        new ProxyEnvironment("live", "live2"),
                        new ProxyEnvironment("live", "live3"),
                        new ProxyEnvironment("live", "live4"),
                        new ProxyEnvironment("live", "live5"),
                        new ProxyEnvironment("live", "live6"),
                        new ProxyEnvironment("live", "live7")
                    ])
            ]);
    }
}
