/*
 * Assembles a new pipeline and socket channel on every call from the injected services. Handlers
 * are added in the order they run. Inbound messages pass the log handler before they are
 * dispatched to the main thread, so the final handler sees them only on the main thread. The
 * channel is created after Build because it takes the finished pipeline to push inbound messages
 * into, and it is then attached with SetNetworkChannel.
 */
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Threading.Dispatcher;
using Mobile.Connection.Connection.Channel;
using Mobile.Connection.Connection.Factories;
using Mobile.Connection.Connection.Pipelines;
using Mobile.Connection.Connection.Pipelines.Logger;
using Mobile.Connection.Connection.Services;
using Mobile.Connection.Handlers;
using Mobile.Connection.Handlers.Inbound;
using Mobile.Connection.Handlers.InboundAndOutbound.ReadLoop;
using Mobile.Connection.Handlers.Outbound;
using Mobile.Connection.Log;
using Mobile.Connection.Serialization;
using Mobile.Domain.Application.Configuration;

namespace Mobile.Connection.Connection.PipelineFactories;

/// <summary>
/// Builds the pipeline of an account (CId) server connection.
/// Inbound: socket -> queue -> bytes to proto -> read loop -> log -> main thread -> final handler.
/// Outbound: queue -> log -> wrap in ProtoMessage -> bytes -> socket.
/// The queue runs both directions one message at a time, in order, off the main thread.
/// </summary>
[Export(typeof(ICIdPipelineFactory))]
public sealed class CIdPipelineFactory : ICIdPipelineFactory
{
    private readonly IBuildConfiguration _buildConfiguration;
    private readonly IConnectionPipelineHandlerFactory _connectionPipelineHandlerFactory;
    private readonly IMainThreadDispatcher _mainThreadDispatcher;
    private readonly INetworkActivityLogger _networkActivityLogger;
    private readonly IProtoMessageMapper _protoMessageMapper;
    private readonly IProtoMessageSerializer _protoMessageSerializer;
    private readonly IProtoObjectLogger _protoObjectLogger;
    private readonly ISocketBytesReceivedEventSource _socketBytesReceivedEventSource;
    private readonly ISocketExceptionHandler _socketExceptionHandler;
    private readonly ISslConnectionFactory _sslConnectionFactory;

    public CIdPipelineFactory(
        INetworkActivityLogger networkActivityLogger,
        IConnectionPipelineHandlerFactory connectionPipelineHandlerFactory,
        IProtoMessageMapper protoMessageMapper,
        IProtoMessageSerializer protoMessageSerializer,
        IProtoObjectLogger protoObjectLogger,
        IBuildConfiguration buildConfiguration,
        IMainThreadDispatcher mainThreadDispatcher,
        ISslConnectionFactory sslConnectionFactory,
        ISocketBytesReceivedEventSource socketBytesReceivedEventSource,
        ISocketExceptionHandler socketExceptionHandler)
    {
        _networkActivityLogger = networkActivityLogger;
        _connectionPipelineHandlerFactory = connectionPipelineHandlerFactory;
        _protoMessageMapper = protoMessageMapper;
        _protoMessageSerializer = protoMessageSerializer;
        _protoObjectLogger = protoObjectLogger;
        _buildConfiguration = buildConfiguration;
        _mainThreadDispatcher = mainThreadDispatcher;
        _sslConnectionFactory = sslConnectionFactory;
        _socketBytesReceivedEventSource = socketBytesReceivedEventSource;
        _socketExceptionHandler = socketExceptionHandler;
    }

    public IPipeline Create(IFinalInboundHandler finalHandler, LoggerFactory loggerFactory)
    {
        // One handler instance serves both directions and runs on the default thread-pool
        // scheduler. A new one is made for each pipeline, so separate connections never share a
        // queue.
        var enqueueHandler = new EnqueueHandler(TaskScheduler.Default, loggerFactory.GetLogger<EnqueueHandler>());

        var pipeline = PipelineBuilder.Create(_networkActivityLogger)
            .AddInboundStreamHandler(enqueueHandler)
            .AddInboundStreamHandler(_connectionPipelineHandlerFactory.CreateBytesToProtoOrProtoMessageHandler(loggerFactory, false))
            .AddInboundStreamHandler(new ReadLoopInboundHandler())
            .AddInboundStreamHandler(new ReceivedMessageLogHandler(loggerFactory, _protoObjectLogger, _buildConfiguration))
            .AddInboundStreamHandler(new DispatchToMainThreadHandler(_mainThreadDispatcher))
            .AddInboundStreamHandler(finalHandler)
            .AddOutboundStreamHandler(enqueueHandler)
            .AddOutboundStreamHandler(new SentMessageLogHandler(_protoMessageMapper, loggerFactory, _protoObjectLogger))
            .AddOutboundStreamHandler(new ProtoToProtoMessageHandler(_protoMessageMapper, _protoMessageSerializer,
                loggerFactory.GetLogger<ProtoToProtoMessageHandler>()))
            .AddOutboundStreamHandler(_connectionPipelineHandlerFactory.CreateProtoMessageToBytesHandler())
            .Build(loggerFactory.GetRootLogger());

        // The channel sits at the socket end, where outbound messages finish and inbound messages
        // begin.
        pipeline.SetNetworkChannel(new SslNetworkChannel(pipeline, _sslConnectionFactory, _socketBytesReceivedEventSource,
            _socketExceptionHandler, loggerFactory.GetLogger<SslNetworkChannel>()));

        return pipeline;
    }
}
