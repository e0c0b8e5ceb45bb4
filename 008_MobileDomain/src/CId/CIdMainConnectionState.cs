/*
 * Three distinct values; Connected aliases Authenticated and Offline aliases Disconnected.
 */
namespace Mobile.Domain.CId
{
    public enum CIdMainConnectionState
    {
        Disconnected,
        Authenticating,
        Authenticated,
        Connected = Authenticated,
        Offline = Disconnected,
    }
}
