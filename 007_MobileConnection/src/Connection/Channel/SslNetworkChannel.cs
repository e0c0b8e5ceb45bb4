/*
 * Owns at most one secure stream at a time, together with a cancellation source that marks which
 * connection is current. Connect swaps both under _syncObject. The background connect and read
 * tasks capture the token they started with and stay silent once it is cancelled, so only the
 * current connection reports into the pipeline. Send waits on the last connect task before
 * writing, and each handled message is disposed on every path out.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Mobile.Connection.Connection.Channel.Messages;
using Mobile.Connection.Connection.Factories;
using Mobile.Connection.Connection.Pipelines;
using Mobile.Connection.Connection.Services;
using Mobile.Connection.Connection.Sockets;
using Mobile.Connection.Extensions;

namespace Mobile.Connection.Connection.Channel;

/// <summary>
/// The socket end of a pipeline. It opens the secure WebSocket on ConnectToEndPointMessage, reads
/// one message per StartReadMessage, writes each SendBytesMessage as one message and closes on
/// DisconnectMessage. What happens on the socket goes into the pipeline as inbound messages.
/// Connect and read run in the background; writes run on the caller's thread so that they keep
/// their order and their errors reach the handler that sent them.
/// </summary>
public sealed class SslNetworkChannel : INetworkChannel
{
    private readonly ILogger _logger;
    private readonly IPipeline _pipeline;
    private readonly ISocketBytesReceivedEventSource _socketBytesReceivedEventSource;
    private readonly ISocketExceptionHandler _socketExceptionHandler;
    private readonly ISslConnectionFactory _sslConnectionFactory;
    /// <summary>
    /// Guards _stream and _cancellationTokenSource, which are always swapped together.
    /// </summary>
    private readonly object _syncObject = new();

    /// <summary>
    /// Starts out completed, so a Send before any Connect does not wait.
    /// </summary>
    private Task _connectTask = Task.CompletedTask;
    /// <summary>
    /// Cancelled by CloseStream and replaced only by the next Connect, so after a disconnect
    /// StartRead returns at once.
    /// </summary>
    private CancellationTokenSource _cancellationTokenSource = new();
    private ISslStream _stream;

    public SslNetworkChannel(IPipeline pipeline,
        ISslConnectionFactory sslConnectionFactory,
        ISocketBytesReceivedEventSource socketBytesReceivedEventSource,
        ISocketExceptionHandler socketExceptionHandler,
        ILogger logger)
    {
        _pipeline = pipeline;
        _sslConnectionFactory = sslConnectionFactory;
        _socketBytesReceivedEventSource = socketBytesReceivedEventSource;
        _socketExceptionHandler = socketExceptionHandler;
        _logger = logger;
    }

    public void HandleOutboundStream(IOutboundPipelineMessage message)
    {
        switch (message)
        {
            case ConnectToEndPointMessage connectToEndPointMessage:
                Connect(connectToEndPointMessage);
                break;
            case StartReadMessage:
                StartRead();
                break;
            case SendBytesMessage sendBytesMessage:
                Send(sendBytesMessage);
                break;
            case ReceivedBytesHandledMessage receivedBytesHandledMessage:
                // The inbound chain is done with the bytes, so the buffer goes back to the pool.
                receivedBytesHandledMessage.ReceivedBytesMessage.Dispose();
                break;
            case DisconnectMessage:
                Disconnect();
                break;
            default:
                _logger.Warn("Message {0} is not handled by the network channel", message.GetType().Name);
                // Messages of unknown type are disposed here, because no later handler will see
                // them.
                message.DisposeIfDisposable();
                break;
        }
    }

    private void Connect(ConnectToEndPointMessage message)
    {
        ISslStream stream;
        CancellationToken cancellationToken;

        lock (_syncObject)
        {
            // A second connect replaces the first socket.
            CloseStream();
            _cancellationTokenSource = new CancellationTokenSource();
            // Captured inside the lock, so the background task keeps this socket's token even
            // after another connect replaces it.
            cancellationToken = _cancellationTokenSource.Token;
            stream = _sslConnectionFactory.Create(message.RemoteEndPoint, message.Protocol);
            _stream = stream;
        }

        _logger.Info("Connecting to {0}", message.RemoteEndPoint.FormatForLog());
        // The stream is opened outside the lock, so a slow handshake does not hold up other code
        // waiting on the lock.
        _connectTask = ConnectAsync(stream, message.RemoteEndPoint, cancellationToken);
    }

    private async Task ConnectAsync(ISslStream stream, ConnectionEndPoint endPoint, CancellationToken cancellationToken)
    {
        try
        {
            await stream.Connect().ConfigureAwait(false);
        }
        catch (Exception exception)
        {
            // A cancelled token means this socket was closed or replaced on purpose. The task ends
            // normally, so sends that were waiting on it go on.
            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }

            NetworkErrorHandler.Handle(exception, "Connect to " + endPoint.FormatForLog() + " failed", _logger);
            _pipeline.SendInboundStream(new PipelineFailureMessage(exception));
            // The rethrow leaves _connectTask faulted, so every Send until the next Connect throws
            // this same exception.
            throw;
        }

        // A connect that completes after it was cancelled reports nothing.
        if (!cancellationToken.IsCancellationRequested)
        {
            _pipeline.SendInboundStream(new ConnectedMessage(endPoint));
        }
    }

    private void StartRead()
    {
        ISslStream stream;
        CancellationToken cancellationToken;

        lock (_syncObject)
        {
            stream = _stream;
            cancellationToken = _cancellationTokenSource.Token;
        }

        // With no socket, or a socket already closed, the read request is dropped.
        if (stream == null || cancellationToken.IsCancellationRequested)
        {
            return;
        }

        // Not awaited; its result reaches the pipeline only as inbound messages.
        _ = ReadAsync(stream, cancellationToken);
    }

    private async Task ReadAsync(ISslStream stream, CancellationToken cancellationToken)
    {
        IBuffer buffer;
        try
        {
            buffer = await stream.ReadAsync(cancellationToken).ConfigureAwait(false);
        }
        catch (Exception exception)
        {
            HandleReadException(exception, cancellationToken);
            return;
        }

        // The channel disconnected during the read, so nothing will take the buffer and it is
        // released here.
        if (cancellationToken.IsCancellationRequested)
        {
            buffer.Dispose();
            return;
        }

        // Raised before the bytes enter the pipeline.
        _socketBytesReceivedEventSource.RaiseInMainThread();
        _pipeline.SendInboundStream(new ReceivedBytesMessage(buffer));
    }

    private void HandleReadException(Exception exception, CancellationToken cancellationToken)
    {
        // A read that ends because of our own disconnect is not an error.
        if (cancellationToken.IsCancellationRequested)
        {
            return;
        }

        // A non-fatal IO error is passed on without logging or closing the stream.
        if (exception is IOException ioException && !_socketExceptionHandler.IsFatalException(ioException))
        {
            _pipeline.SendInboundStream(new NonFatalReadExceptionMessage(exception));
            return;
        }

        NetworkErrorHandler.Handle(exception, "Read failed", _logger);

        if (exception is WebSocketClosedException)
        {
            // The server closed the socket: the peer sends nothing more and the connection is gone.
            lock (_syncObject)
            {
                CloseStream();
            }

            // The stopped-receiving message always goes out before the disconnected message.
            _pipeline.SendInboundStream(new StoppedReceivingBytesMessage());
            _pipeline.SendInboundStream(new DisconnectedMessage());
            return;
        }

        // Any other error leaves the stream open and reports a pipeline failure.
        _pipeline.SendInboundStream(new PipelineFailureMessage(exception));
    }

    private void Send(SendBytesMessage message)
    {
        try
        {
            // Requests sent while the socket is still opening wait for it to open.
            _connectTask.GetAwaiter().GetResult();

            ISslStream stream;
            CancellationToken cancellationToken;
            lock (_syncObject)
            {
                stream = _stream;
                // Because the write uses the current token, a disconnect cancels a write that is
                // in progress.
                cancellationToken = _cancellationTokenSource.Token;
            }

            if (stream == null)
            {
                // Thrown to the sender when no socket is open, for example after a disconnect.
                throw new MobileSslStreamIgnorableException();
            }

            // Blocks the calling thread until the write finishes, so writes from one thread go out
            // in order.
            stream.WriteAsync(message.Buffer.Bytes, 0, message.Buffer.Length, cancellationToken).GetAwaiter().GetResult();
        }
        finally
        {
            // The message is disposed even when the wait or the write throws; the exception still
            // reaches the caller.
            message.Dispose();
        }
    }

    private void Disconnect()
    {
        lock (_syncObject)
        {
            CloseStream();
        }

        // Sent even when no socket was open.
        _pipeline.SendInboundStream(new DisconnectedMessage());
    }

    /// <summary>
    /// Must run under _syncObject. It cancels first, so pending connect and read tasks treat their
    /// errors as expected, and then disposes the stream. A failed dispose is only logged, so the
    /// caller's next step still runs.
    /// </summary>
    private void CloseStream()
    {
        _cancellationTokenSource.Cancel();

        var stream = _stream;
        _stream = null;

        if (stream == null)
        {
            return;
        }

        try
        {
            stream.Dispose();
        }
        catch (Exception exception)
        {
            _logger.Warn(exception, "Closing the socket failed");
        }
    }
}
