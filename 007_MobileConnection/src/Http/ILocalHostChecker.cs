namespace Mobile.Connection.Http;

/// <summary>
/// Tells whether a URL points at this device, so connections never go to a local proxy.
/// </summary>
public interface ILocalHostChecker
{
    LocalHostCheckResult IsLocalHost(string url);
}
