/*
 * Error subtype for connection failures; the error code also serves as its description.
 */
using Mobile.Domain.Promises;

namespace Mobile.Domain.Connection
{
    public class ConnectionError : Error
    {
        public ConnectionError(string errorCode) : base(errorCode)
        {
        }
    }
}
