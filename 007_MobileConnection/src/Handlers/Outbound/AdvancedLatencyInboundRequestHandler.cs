/*
 * Collects the bytes received from the server in a memory stream until a
 * StoppedReceivingBytesMessage arrives. It then decodes them as UTF-8 HTTP text, takes the body
 * after the header separator and emits an AdvancedLatencyResponseMessage inbound. A failure or
 * disconnect discards any partial data. Every incoming message is also forwarded unchanged after
 * it is handled.
 */
using System.Runtime.CompilerServices;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Connection.Connection.Channel;
using Mobile.Connection.Connection.Channel.Messages;
using Mobile.Connection.Connection.Pipelines;
using Mobile.Connection.Http;

namespace Mobile.Connection.Handlers.Outbound;

public sealed class AdvancedLatencyInboundRequestHandler : IAdvancedLatencyInboundRequestHandler
{
    /// <summary>
    /// This is only the starting capacity; the MemoryStream grows as needed.
    /// </summary>
    public const int InitialBufferCapacity = 65535;
    private readonly IHttpResponseSplitter _httpResponseSplitter;
    private readonly IHttpTextSerializer _httpTextSerializer;
    private readonly ILogger _logger;
    private readonly MemoryStream _memoryStream;

    public AdvancedLatencyInboundRequestHandler(IHttpTextSerializer httpTextSerializer,
        IHttpResponseSplitter httpResponseSplitter, ILogger logger)
    {
        _httpTextSerializer = httpTextSerializer;
        _httpResponseSplitter = httpResponseSplitter;
        _logger = logger;
        _memoryStream = new MemoryStream(InitialBufferCapacity);
    }

    public void HandleInboundStream(IInboundHandlerContext context, IInboundPipelineMessage message)
    {
        switch (message)
        {
            case ReceivedBytesMessage receivedBytesMessage:
                HandleReceiveBytes(receivedBytesMessage);
                break;
            case StoppedReceivingBytesMessage:
                HandleStop(context);
                break;
            case PipelineFailureMessage or DisconnectedMessage:
                Reset();
                break;
        }

        // Forwarding comes last, so the response produced for a stop message reaches downstream
        // before the stop message itself.
        context.SendInboundStream(message);
    }

    private void Reset()
    {
        // Seeking to the start before truncating makes the next write begin at position 0.
        _memoryStream.Seek(0, SeekOrigin.Begin);
        _memoryStream.SetLength(0);
    }

    private void HandleReceiveBytes(ReceivedBytesMessage receivedBytesMessage)
    {
        _logger.Debug("Received data from server, length: " + receivedBytesMessage.Buffer.Length);

        // Only the first Length bytes are copied, because the buffer's array can be larger than
        // its filled part.
        _memoryStream.Write(receivedBytesMessage.Buffer.Bytes[..receivedBytesMessage.Buffer.Length]);
    }

    private void HandleStop(IPipelineHandlerContext context)
    {
        // A stop with no collected bytes emits no response.
        if (_memoryStream.Length == 0)
        {
            return;
        }

        _memoryStream.Seek(0, SeekOrigin.Begin);
        // ToArray returns the whole content whatever the current position is.
        var httpResponse = _httpTextSerializer.Deserialize(_memoryStream.ToArray());
        var responseBody = _httpResponseSplitter.Split(httpResponse).body;

        // When the text has no blank-line separator the body is null. The exception then escapes
        // before Reset and before the stop message is forwarded.
        if (responseBody == null)
        {
            throw new InvalidOperationException("Response body could not be null");
        }

        _logger.Debug("Received response: " + responseBody);

        context.SendInboundStream(new AdvancedLatencyResponseMessage(responseBody));
        Reset();
    }
}
