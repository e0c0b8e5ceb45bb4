/*
 * Reports whether Wi-Fi is connected and gives the connection strength as an integer.
 */
namespace Mobile.Domain.Network;

public interface INetworkConnectivityProvider
{
    bool IsWifiConnected { get; }
                
    int ConnectionStrength { get; }
}
