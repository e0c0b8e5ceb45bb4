/*
 * Holds a proxy object of any type, unchanged, behind IWebProxyWrapper.
 */
namespace Mobile.Connection.Connection;

public class WebProxyWrapper : IWebProxyWrapper
{
    public WebProxyWrapper(object webProxy)
    {
        WebProxy = webProxy;
    }

    public object WebProxy { get; }
}
