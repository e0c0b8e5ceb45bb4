namespace Mobile.Connection.Http;

/// <summary>
/// Whether the host of a URL is this device.
/// </summary>
public enum LocalHostCheckResult
{
    HostNameIsNotLocal,
    HostNameIsLocal,
    HostNameIsUnknown,
}
