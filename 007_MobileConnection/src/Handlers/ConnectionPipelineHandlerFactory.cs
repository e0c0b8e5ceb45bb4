/*
 * Creates the handlers of a connection pipeline: one turns received bytes into proto messages, and
 * the other turns proto messages into bytes. The constructor takes its dependencies once from the
 * container. Every handler this factory creates uses those same instances.
 */
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Connection.Handlers.Inbound;
using Mobile.Connection.Handlers.Outbound;
using Mobile.Connection.Http;
using Mobile.Connection.Serialization;
using Mobile.Domain.Application.Configuration;

namespace Mobile.Connection.Handlers;

[Export(typeof(IConnectionPipelineHandlerFactory))]
public sealed class ConnectionPipelineHandlerFactory : IConnectionPipelineHandlerFactory
{
    private readonly IBuildConfiguration _buildConfiguration;
    private readonly IConnectionBufferFactory _connectionBufferFactory;
    private readonly IHttpTextSerializer _httpTextSerializer;
    private readonly IProtoMessageMapper _protoMessageMapper;
    private readonly IProtoMessageSerializer _protoMessageSerializer;

    public ConnectionPipelineHandlerFactory(IConnectionBufferFactory connectionBufferFactory,
        IProtoMessageSerializer protoMessageSerializer, IHttpTextSerializer httpTextSerializer,
        IBuildConfiguration buildConfiguration,
        IProtoMessageMapper protoMessageMapper)
    {
        _connectionBufferFactory = connectionBufferFactory;
        _protoMessageSerializer = protoMessageSerializer;
        _httpTextSerializer = httpTextSerializer;
        _buildConfiguration = buildConfiguration;
        _protoMessageMapper = protoMessageMapper;
    }

    /// <summary>
    /// Each call builds a new handler. The logger comes from the supplied factory and is typed to
    /// the handler class. shouldThrow is passed through unchanged.
    /// </summary>
    public IBytesToProtoOrProtoMessageHandler CreateBytesToProtoOrProtoMessageHandler(LoggerFactory loggerFactory,
        bool shouldThrow)
    {
        return new BytesToProtoOrProtoMessageHandler(shouldThrow, _connectionBufferFactory, _protoMessageSerializer,
            _protoMessageMapper, _buildConfiguration, loggerFactory.GetLogger<BytesToProtoOrProtoMessageHandler>());
    }

    /// <summary>
    /// Each call returns a new handler, but all of them share the factory's single proto
    /// serializer.
    /// </summary>
    public IProtoMessageToBytesHandler CreateProtoMessageToBytesHandler()
    {
        return new ProtoMessageToBytesHandler(_protoMessageSerializer);
    }
}
