namespace Mobile.Domain.CId.Authentication;

/// <summary>
/// The proxy the main account-server connection uses now: its name (IP address or host name, null
/// before a proxy is chosen) and port.
/// </summary>
public interface ICIdCurrentProxyInfoProvider
{
    string? CurrentProxyName { get; }

    int CurrentProxyPort { get; }
}
