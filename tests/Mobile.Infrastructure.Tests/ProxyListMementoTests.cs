/*
 * Saves a proxy list through the settings storage into a memento, sends it through the storage
 * translator to its stored form and back, and reads the list from the restored memento. The test
 * checks that each field and the proxy's environment survive the round trip.
 */
using Mobile.Domain.Connection;
using Mobile.Infrastructure.Connection.CId;
using Mobile.Infrastructure.Persistence;

namespace Mobile.Infrastructure.Tests;

public class ProxyListMementoTests
{
    [Fact]
    public void SavedProxyListIsReadBackOnTheNextStart()
    {
        var translator = new MobileStorageTranslator(new MapContainer(), new MementoesIdentityMap());
        var saved = new CIdProxyListMemento();
        new CIdProxyListSettingsStorage(saved).SetProxies([new ProxyInfo("10.77.0.9", "Stand-in", "standin.example", 2, true, new ProxyEnvironment("live", "live"))]);

        // The identity string picks which memento type is rebuilt.
        var loaded = Assert.IsType<CIdProxyListMemento>(translator.TryToTranslateToMemento("CIdProxyListMemento", translator.TryTranslateToStorage(saved)));

        var proxy = Assert.Single(new CIdProxyListSettingsStorage(loaded).GetProxyListFromMemento());
        Assert.Equal(("10.77.0.9", "standin.example", 2, true), (proxy.IPAddress, proxy.HostName, proxy.Priority, proxy.ForceIp));
        Assert.Equal(new ProxyEnvironment("live", "live"), Assert.Single(proxy.ProxyEnvironments));
    }
}
