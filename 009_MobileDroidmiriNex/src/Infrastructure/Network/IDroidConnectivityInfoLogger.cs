namespace Mobile.Droid.miriNex.Infrastructure.Network;

/// <summary>
/// Writes to the log what the system reports about each network (by its handle).
/// </summary>
public interface IDroidConnectivityInfoLogger
{
    void OnAvailable(long networkHandle);

    void OnLosing(long networkHandle, int maxMsToLive);

    void OnLost(long networkHandle);

    void OnUnavailable();

    void OnCapabilitiesChanged(long networkHandle, DroidNetworkCapabilitiesInfo capabilities);

    void OnLinkPropertiesChanged(long networkHandle, DroidNetworkLinkInfo linkInfo);

    void OnBlockedStatusChanged(long networkHandle, bool blocked);
}
