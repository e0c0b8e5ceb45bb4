/*
 * Connection error whose message is always the localized generic connection error string.
 */
using Mobile.Domain.Connection;
using Mobile.LocalizedStrings;

namespace Mobile.Connection.Connection;

public class ServerConnectionError : ConnectionError
{
    public ServerConnectionError()
        : base(MobileStrings.ConnectionError)
    {
    }
}
