/*
 * Takes a one-off snapshot of the active network: its handle, plus link properties and
 * capabilities converted by NetworkCallbackWrapper.Translate.
 */
using Android.App;
using Android.Content;
using Android.Net;

namespace Mobile.Droid.miriNex.Infrastructure.Network;

public class DroidConnectivityInfoProvider : IDroidConnectivityInfoProvider
{
    public DroidNetworkInfo TryGetConnectivityInfo()
    {
        var connectivityManager = (ConnectivityManager)Application.Context.GetSystemService(Context.ConnectivityService);
        var network = connectivityManager?.ActiveNetwork;
        // Null when the service is missing or there is no active network.
        if (network == null)
        {
            return null;
        }

        var linkProperties = connectivityManager.GetLinkProperties(network);
        var capabilities = connectivityManager.GetNetworkCapabilities(network);

        // Either half may still be null when the system returns nothing for that network.
        return new DroidNetworkInfo(network.NetworkHandle,
            linkProperties == null ? null : NetworkCallbackWrapper.Translate(linkProperties),
            capabilities == null ? null : NetworkCallbackWrapper.Translate(capabilities));
    }
}
