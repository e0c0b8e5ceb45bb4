/*
 * Answers two connectivity questions by querying ConnectivityManager on every property read. API
 * 23 and later use the active network's capabilities; older versions use the active NetworkInfo.
 */
using System;
using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Mobile.Domain.Network;

namespace Mobile.Droid.miriNex.Infrastructure.Network;

public class DroidNetworkConnectivityProvider : INetworkConnectivityProvider
{
    /// <summary>
    /// True only when the active network has the Wi-Fi transport on 23 and later, or when the
    /// active NetworkInfo is connected and of Wi-Fi type on older versions.
    /// </summary>
    public bool IsWifiConnected
    {
        get
        {
            var cm = (ConnectivityManager)Application.Context.GetSystemService(Context.ConnectivityService);

            if (OperatingSystem.IsAndroidVersionAtLeast(23))
            {
                var activeNetwork = cm.ActiveNetwork;
                if (activeNetwork == null)
                    return false;

                var caps = cm.GetNetworkCapabilities(activeNetwork);
                if (caps == null)
                    return false;

                // Только если сеть сейчас является Wi-Fi
                return caps.HasTransport(TransportType.Wifi);
            }

            // Для старых версий (<23)
            var netInfo = cm.ActiveNetworkInfo;
            // A null NetworkInfo fails the property pattern, which gives false.
            return netInfo is { IsConnected: true } && netInfo.Type == ConnectivityType.Wifi;
        }
    }

    /// <summary>
    /// A coarse level, not a signal reading. It is 0 with no active network. It is 2 when a network
    /// exists but is not validated on 23 and later, or is not Wi-Fi on older versions. It is 4 when
    /// the network is validated on 23 and later, or is connected Wi-Fi on older versions.
    /// </summary>
    public int ConnectionStrength
    {
        get
        {
            var cm = (ConnectivityManager)Application.Context.GetSystemService(Context.ConnectivityService);

            if (OperatingSystem.IsAndroidVersionAtLeast(23))
            {
                var activeNetwork = cm?.ActiveNetwork;
                if (activeNetwork == null)
                    return 0;

                var caps = cm.GetNetworkCapabilities(activeNetwork);
                if (caps == null)
                    return 0;

                if (!caps.HasCapability(NetCapability.Validated))
                    return 2; // есть сеть, но интернет не работает

                return 4;     // полное подключение
            }
            else
            {
                var netInfo = cm.ActiveNetworkInfo;

                if (netInfo == null || !netInfo.IsConnected)
                    return 0; // нет соединения

                if (netInfo.Type != ConnectivityType.Wifi)
                    return 2; // мобильное, нет Validated

                return 4; // Wi-Fi, считаем подключенным
            }
        }
    }
}
