/*
 * Maps an error code string sent by the server to a domain OperationResult.
 */
using Mobile.Domain.Connection;

namespace Mobile.Connection.Connection.ServerRequests
{
    public interface IProtoErrorCodeTranslator
    {
        OperationResult Translate(string errorCode);
    }
}
