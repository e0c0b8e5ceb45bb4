
namespace Mobile.Infrastructure.Connection.Server
{
    public interface IServerBpaUrlProvider
    {
        string ProxyListUrl { get; }
    }
}
