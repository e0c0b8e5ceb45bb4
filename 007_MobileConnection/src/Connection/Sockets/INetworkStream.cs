using System;
using System.IO;

namespace Mobile.Connection.Connection.Sockets;

/// <summary>
/// A plain byte stream over an open socket.
/// </summary>
public interface INetworkStream : IDisposable
{
    Stream GetStream();
}
