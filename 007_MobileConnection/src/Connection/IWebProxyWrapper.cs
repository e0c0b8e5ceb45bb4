namespace Mobile.Connection.Connection;

/// <summary>
/// Holds a platform proxy object without naming its type.
/// </summary>
public interface IWebProxyWrapper
{
    object WebProxy { get; }
}
