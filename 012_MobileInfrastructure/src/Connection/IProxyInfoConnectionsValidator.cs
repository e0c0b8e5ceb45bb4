/*
 * Declares a synchronous boolean check over a JSON string.
 */
namespace Mobile.Infrastructure.Connection
{
    public interface IProxyInfoConnectionsValidator
    {
        bool IsValid(string json);
    }
}
