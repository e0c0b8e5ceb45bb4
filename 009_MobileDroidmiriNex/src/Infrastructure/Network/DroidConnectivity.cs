/*
 * Registers one default-network callback at construction. Each time that callback reports an
 * invalidation, the class reads the current capabilities afresh and posts a ConnectionState to
 * ConnectivityChangedInUIThread through the UI dispatcher. HasInternetAccess and
 * ConnectionProfiles query ConnectivityManager on every read instead of caching, so they describe
 * the active network at that moment. Dispose must run to unhook the handler and unregister the
 * callback.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Net;
using Core.Tools.Threading.Dispatcher;
using Mobile.Infrastructure.AttributeBasedRegistration;
using Mobile.Infrastructure.Network;

namespace Mobile.Droid.miriNex.Infrastructure.Network;

/// <summary>
/// The device's connectivity from ConnectivityManager: internet access and the transports of the default
/// network. Each change of the default network is reported on the UI thread.
/// </summary>
[PerApp]
public sealed class DroidConnectivity : IConnectivity
{
    private readonly ConnectivityManager _connectivityManager;
    private readonly NetworkCallbackWrapper _networkCallback;
    private readonly IUIThreadDispatcher _uiThreadDispatcher;

    public DroidConnectivity(IDroidConnectivityInfoLogger connectivityInfoLogger, IUIThreadDispatcher uiThreadDispatcher)
    {
        _uiThreadDispatcher = uiThreadDispatcher;
        _connectivityManager = (ConnectivityManager)Application.Context.GetSystemService(Context.ConnectivityService);
        _networkCallback = new NetworkCallbackWrapper(connectivityInfoLogger);
        _networkCallback.Invalidated += OnInvalidated;
        // The callback can fire before anyone subscribes to ConnectivityChangedInUIThread; the
        // null-conditional invoke then raises nothing.
        _connectivityManager.RegisterDefaultNetworkCallback(_networkCallback);
    }

    public event Action<ConnectionState> ConnectivityChangedInUIThread;

    /// <summary>
    /// False whenever Capabilities is null, which includes having no active network.
    /// </summary>
    public bool HasInternetAccess => Capabilities?.HasCapability(NetCapability.Internet) == true;

    /// <summary>
    /// Yields profiles in a fixed order: Wi-Fi, cellular, Ethernet, Bluetooth. Several can be
    /// yielded for one network, and none when capabilities are null. As an iterator, every
    /// enumeration queries the capabilities again.
    /// </summary>
    public IEnumerable<ConnectionProfile> ConnectionProfiles
    {
        get
        {
            var capabilities = Capabilities;
            if (capabilities == null)
            {
                yield break;
            }

            if (capabilities.HasTransport(TransportType.Wifi))
            {
                yield return ConnectionProfile.WiFi;
            }

            if (capabilities.HasTransport(TransportType.Cellular))
            {
                yield return ConnectionProfile.Cellular;
            }

            if (capabilities.HasTransport(TransportType.Ethernet))
            {
                yield return ConnectionProfile.Ethernet;
            }

            if (capabilities.HasTransport(TransportType.Bluetooth))
            {
                yield return ConnectionProfile.Bluetooth;
            }
        }
    }

    private NetworkCapabilities Capabilities => _connectivityManager.GetNetworkCapabilities(_connectivityManager.ActiveNetwork);

    public void Dispose()
    {
        _networkCallback.Invalidated -= OnInvalidated;
        _connectivityManager.UnregisterNetworkCallback(_networkCallback);
    }

    private void OnInvalidated()
    {
        // The state is built inside the dispatched action, so it reflects the network when the
        // action runs on the UI thread, not when the callback fired. ProtocolType is always Unset
        // here.
        _uiThreadDispatcher.ExecuteAsync(
            () => ConnectivityChangedInUIThread?.Invoke(new ConnectionState(HasInternetAccess, ConnectionProfiles, ProtocolType.Unset)),
            nameof(DroidConnectivity));
    }
}
