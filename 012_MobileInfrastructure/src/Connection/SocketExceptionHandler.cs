/*
 * Decides whether an IOException ends the connection: only an inner SocketException with code
 * WouldBlock is non-fatal.
 */
using System.IO;
using System.Net.Sockets;
using Core.Container;
using Mobile.Connection.Connection.Channel;

namespace Mobile.Infrastructure.Connection {
  [Export (InstanceKind.Singleton, typeof (ISocketExceptionHandler))]
  public class SocketExceptionHandler : ISocketExceptionHandler {
    public bool IsFatalException (IOException exception) {
      SocketException? socketException = exception.InnerException as SocketException;
      // Any other inner exception, or none, makes the code null, which is not WouldBlock, so the
      // exception counts as fatal.
      return socketException?.SocketErrorCode != SocketError.WouldBlock;
    }
  }
}
