namespace Mobile.Connection.Connection;

/// <summary>
/// Gives the proxy that an HTTP request goes through.
/// </summary>
public interface IHttpProxyProvider
{
    IWebProxyWrapper Create();
}
