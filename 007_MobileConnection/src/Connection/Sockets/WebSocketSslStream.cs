/*
 * Presents a client WebSocket over TLS as a message stream: each write goes out as one complete
 * binary message, and each read returns one whole received message in a pooled buffer. Connect
 * must finish before reads or writes, because both throw an ignorable exception unless the socket
 * is open. Reads gather frames through one reused buffer and a memory stream. Separate semaphores
 * keep one send and one receive running at a time, and Dispose closes the socket and releases
 * these resources.
 */
using System;
using System.IO;
using System.Net.Security;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;
using Mobile.Connection.Extensions;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Mobile.Connection.Connection.Services;

namespace Mobile.Connection.Connection.Sockets;

public sealed class WebSocketSslStream : ISslStream
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger("WebSocketSslStream");

    private readonly IBufferPoolService _bufferPoolService;
    private const int ReadBufferSize = 65535;
    private readonly MemoryStream _readMemoryStream = new();
    private readonly IBuffer _readBuffer;
    private readonly ClientWebSocket _socket;
    private readonly Uri _uri;
    private readonly CancellationTokenSource _cancellationTokenSource;
    private readonly SemaphoreSlim _receiveLock = new(1, 1);
    private readonly SemaphoreSlim _sendLock = new(1, 1);

    private bool _isDisposed;

    public WebSocketSslStream(ConnectionEndPoint connectionEndPoint, IBufferPoolService bufferPoolService, string protocol)
    {
        _bufferPoolService = bufferPoolService;
        // Rented once and reused for every frame of every read; each received frame is copied out
        // before the next receive overwrites it.
        _readBuffer = _bufferPoolService.Rent(ReadBufferSize);
        _socket = new ClientWebSocket();

        if (!protocol.IsNullOrEmpty())
        {
            _socket.Options.AddSubProtocol(protocol);
        }

        if (connectionEndPoint.Host.IsNullOrEmpty())
        {
            // When a host is given, no callback is set and the socket's default certificate
            // validation applies.
            _socket.Options.RemoteCertificateValidationCallback = static (_, _, _, sslPolicyErrors) =>
            {
                // With no host name, the certificate's name is checked against the IP address the URI names.
                return sslPolicyErrors is SslPolicyErrors.None;
            };
        }

        // The scheme is always wss and the port is always 5034.
        _uri = new Uri($"wss://{connectionEndPoint.GetHostOrIp()}:5034/");
        // The 10-second timer starts here, not in Connect, so a Connect called later has less time
        // before it is cancelled.
        _cancellationTokenSource = new CancellationTokenSource(TimeSpan.FromSeconds(10.0));
    }

    private bool IsConnected => _socket.State == WebSocketState.Open;

    public async Task WriteAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken)
    {
        if (!IsConnected)
        {
            _logger.Warn("WebSocket is not connected");

            throw new MobileSslStreamIgnorableException();
        }

        // await for the end of writing operation in case of dispose
        await _sendLock.WaitAsync(cancellationToken);

        try
        {
            var arraySegment = new ArraySegment<byte>(buffer, offset, count);
            await _socket.SendAsync(arraySegment, WebSocketMessageType.Binary, true, cancellationToken);
        }
        finally
        {
            // Dispose disposes the semaphore, and Release on a disposed SemaphoreSlim throws
            // ObjectDisposedException, which would hide the original outcome.
            if (!_isDisposed)
            {
                _sendLock.Release();
            }
        }
    }

    public async Task<IBuffer> ReadAsync(CancellationToken cancellationToken)
    {
        if (!IsConnected)
        {
            _logger.Warn("WebSocket is not connected");

            throw new MobileSslStreamIgnorableException();
        }

        // await for the end of reading operation in case of dispose
        await _receiveLock.WaitAsync(cancellationToken);

        try
        {
            var buffer = new ArraySegment<byte>(_readBuffer.Bytes, 0, ReadBufferSize);
            WebSocketReceiveResult result;

            // Frames are appended until EndOfMessage. A 100000-byte message needs at least two
            // receives into the 65535-byte buffer, for example 65535 and then 34465 bytes.
            do
            {
                result = await _socket.ReceiveAsync(buffer, cancellationToken);

                var resultSegment = new ArraySegment<byte>(_readBuffer.Bytes, 0, result.Count);
                await _readMemoryStream.WriteAsync(resultSegment, cancellationToken);
            } while (!result.EndOfMessage);

            // Checked after the loop because a close frame also ends its message; any bytes
            // already gathered stay in the memory stream.
            if (result.MessageType == WebSocketMessageType.Close)
            {
                throw new WebSocketClosedException(
                    $"WebSocket {_uri} closed: {_socket.CloseStatus} - {_socket.CloseStatusDescription}");
            }

            // Throws OverflowException rather than wrapping if a message grows past int.MaxValue.
            var bufferLength = checked((int)_readMemoryStream.Length);
            var readBuffer = _bufferPoolService.Rent(bufferLength);
            _readMemoryStream.Position = 0;
            _readMemoryStream.ReadExactly(readBuffer.Bytes, 0, bufferLength);
            // Truncating to zero makes the next message start at the beginning of the memory
            // stream instead of being appended to this one.
            _readMemoryStream.SetLength(0);

            return readBuffer;
        }
        finally
        {
            if (!_isDisposed)
            {
                _receiveLock.Release();
            }
        }
    }

    public async Task Connect()
    {
        await _socket.ConnectAsync(_uri, _cancellationTokenSource.Token);
    }

    public void Dispose()
    {
        try
        {
            if (_socket.State == WebSocketState.Open)
            {
                // Blocks until the close handshake ends, and CancellationToken.None gives it no
                // timeout.
                _socket.CloseAsync(WebSocketCloseStatus.NormalClosure, "Closing", CancellationToken.None)
                    .GetAwaiter()
                    .GetResult();
            }
        }
        catch (Exception ex)
        {
            _logger.Warn(ex);
        }
        finally
        {
            _cancellationTokenSource.Cancel();
            _readMemoryStream.Dispose();
            _socket.Dispose();
            _sendLock.Dispose();
            _receiveLock.Dispose();
            // Set last, after the semaphores are gone, so a send or receive finishing later skips
            // Release.
            _isDisposed = true;
        }
    }
}
