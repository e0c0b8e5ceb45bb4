using System.IO;

namespace Mobile.Connection.Connection.Channel;

/// <summary>
/// Decides whether a read error ends the connection or the read can simply be retried.
/// </summary>
public interface ISocketExceptionHandler
{
    bool IsFatalException(IOException exception);
}
