/*
 * Immutable grouping of an Android network handle with its link snapshot (interface name) and its
 * capabilities snapshot; the values are stored as given, without checks.
 */
namespace Mobile.Droid.miriNex.Infrastructure.Network;

public class DroidNetworkInfo
{
    public DroidNetworkInfo(long networkHandle, DroidNetworkLinkInfo linkInfo, DroidNetworkCapabilitiesInfo capabilities)
    {
        NetworkHandle = networkHandle;
        Capabilities = capabilities;
        LinkInfo = linkInfo;
    }

    public long NetworkHandle { get; }
    public DroidNetworkLinkInfo LinkInfo { get; }
    public DroidNetworkCapabilitiesInfo Capabilities { get; }
}
