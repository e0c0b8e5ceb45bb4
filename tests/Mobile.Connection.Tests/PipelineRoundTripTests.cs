using System.IO;
using Core.Protobuf.CId.Messages;
using Core.Protobuf.Common;
using Core.Tools.Application.Configuration;
using Core.Tools.Threading;
using Core.Tools.Threading.Dispatcher;
using Mobile.Connection.Connection;
using Mobile.Connection.Connection.Channel;
using Mobile.Connection.Connection.Channel.Messages;
using Mobile.Connection.Connection.Factories;
using Mobile.Connection.Connection.PipelineFactories;
using Mobile.Connection.Connection.PipelineManagement;
using Mobile.Connection.Connection.Pipelines.Logger;
using Mobile.Connection.Connection.ServerRequests;
using Mobile.Connection.Connection.Services;
using Mobile.Connection.Handlers;
using Mobile.Connection.Handlers.Inbound;
using Mobile.Connection.Http;
using Mobile.Connection.Implementation;
using Mobile.Connection.Implementation.Log;
using Mobile.Connection.Maintenance;
using Mobile.Connection.Serialization;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Connection;

namespace Mobile.Connection.Tests;

/// <summary>
/// Runs requests through the account-server pipeline as the app builds it (PipelineManagerFactory,
/// CIdPipelineFactory, PipelineBuilder, the real handlers and the WebSocket socket layer) against a
/// local secure WebSocket server. The tests share port 5034, so they live in one class and run one
/// after the other.
/// </summary>
public sealed class PipelineRoundTripTests : IDisposable
{
    /// <summary>
    /// The sub-protocol sent with the connect message; the first test checks that the server saw
    /// exactly this value.
    /// </summary>
    private const string Protocol = "uproxy-hub-v1";
    /// <summary>
    /// A payload type the second test treats as unknown to the app; it is sent with arbitrary bytes
    /// and must be dropped.
    /// </summary>
    private const uint UnknownPayloadType = 65000;
    /// <summary>
    /// Bound on each wait for a connection or an answer; past it, WaitAsync throws TimeoutException
    /// instead of hanging the run.
    /// </summary>
    private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(20);

    /// <summary>
    /// Stands in for the app's main thread; each test instance gets its own, disposed with the
    /// instance.
    /// </summary>
    private readonly QueueThreadDispatcher _mainThread = new("test main thread", ThreadKind.Main);

    public void Dispose()
    {
        _mainThread.Dispose();
    }

    [Fact]
    public async Task Request_is_answered_through_the_pipeline_by_its_client_message_id()
    {
        // Only session-id requests get a reply: one response echoing the request's client message
        // id. Anything else gets nothing.
        await using var server = new TestWebSocketServer(request => request.PayloadType == (uint)ProtoCHPayloadType.CH_GET_SESSION_ID_REQ
            ? [TestWebSocketServer.Wrap(new ProtoCHGetSessionIdRes(), (uint)ProtoCHPayloadType.CH_GET_SESSION_ID_RES, request.ClientMsgId)]
            : []);

        var manager = await CreateConnectedManagerAsync();

        var result = await SendRequestAsync(manager, new ProtoCHGetSessionIdReq());

        Assert.True(result.Succeed);
        Assert.IsType<ProtoCHGetSessionIdRes>(result.Response);
        // The manager must have offered exactly one sub-protocol in the handshake.
        Assert.Equal([Protocol], server.RequestedSubProtocols);
        var sent = Assert.Single(server.ReceivedMessages);
        Assert.Equal((uint)ProtoCHPayloadType.CH_GET_SESSION_ID_REQ, sent.PayloadType);
        // The request went out once, carrying a client message id the manager set; the answer is
        // matched by that id.
        Assert.False(string.IsNullOrEmpty(sent.ClientMsgId));

        await RunOnMainThreadAsync(() => manager.Disconnect(DisconnectReason.Manually));
    }

    [Fact]
    public async Task Message_of_unknown_payload_type_is_dropped_and_the_connection_goes_on()
    {
        await using var server = new TestWebSocketServer(request => request.PayloadType == (uint)ProtoCHPayloadType.CH_GET_SESSION_ID_REQ
            ?
            [
                // Same client message id as the request: if the unknown message were taken for the
                // answer, the request would complete with it.
                new ProtoMessage { PayloadType = UnknownPayloadType, Payload = [1, 2, 3, 4], ClientMsgId = request.ClientMsgId },
                TestWebSocketServer.Wrap(new ProtoCHGetSessionIdRes(), (uint)ProtoCHPayloadType.CH_GET_SESSION_ID_RES, request.ClientMsgId),
            ]
            : []);

        var manager = await CreateConnectedManagerAsync();
        var failures = new List<PipelineFailureMessage>();
        var received = new List<object>();
        var disconnects = new List<DisconnectReason>();
        // Handlers are attached after connecting, so only the two requests' traffic is recorded.
        await RunOnMainThreadAsync(() =>
        {
            manager.PipelineFailureMessageReceived += failures.Add;
            manager.PipelineMessageReceived += message => received.Add(message.ResponseOrEvent);
            manager.Disconnected += disconnects.Add;
        });

        // The second request shows the connection still works after the unknown message.
        var first = await SendRequestAsync(manager, new ProtoCHGetSessionIdReq());
        var second = await SendRequestAsync(manager, new ProtoCHGetSessionIdReq());

        Assert.True(first.Succeed);
        Assert.IsType<ProtoCHGetSessionIdRes>(first.Response);
        Assert.True(second.Succeed);
        Assert.IsType<ProtoCHGetSessionIdRes>(second.Response);
        // received must hold exactly the two session-id responses, so the unknown message was
        // neither delivered, nor reported as a failure, nor a cause to disconnect.
        await RunOnMainThreadAsync(() =>
        {
            Assert.Empty(failures);
            Assert.Empty(disconnects);
            Assert.All(received, response => Assert.IsType<ProtoCHGetSessionIdRes>(response));
            Assert.Equal(2, received.Count);
            Assert.Equal(PipelineConnectionState.Connected, manager.State);
        });

        await RunOnMainThreadAsync(() => manager.Disconnect(DisconnectReason.Manually));
    }

    [Fact]
    public async Task Ip_only_end_point_refuses_a_trusted_certificate_made_for_another_address()
    {
        await using var server = new TestWebSocketServer(_ => [], System.Net.IPAddress.Parse("127.0.0.2"));

        var exception = await Assert.ThrowsAsync<Xunit.Sdk.XunitException>(CreateConnectedManagerAsync);

        Assert.StartsWith("Connecting failed", exception.Message);
    }

    private async Task<IPipelineManager> CreateConnectedManagerAsync()
    {
        var manager = await RunOnMainThreadAsync(() => CreatePipelineManagerFactory().Create("TestCId"));

        // Continuations run asynchronously, so setting a result from a handler does not run the
        // waiting test code inline on the main thread.
        var connected = new TaskCompletionSource<ConnectionEndPoint>(TaskCreationOptions.RunContinuationsAsynchronously);
        var failed = new TaskCompletionSource<PipelineFailureMessage>(TaskCreationOptions.RunContinuationsAsynchronously);
        await RunOnMainThreadAsync(() =>
        {
            manager.Connected += endPoint => connected.TrySetResult(endPoint);
            manager.PipelineFailureMessageReceived += failure => failed.TrySetResult(failure);
            // Handlers are attached in the same action, before Connect, so no early event is
            // missed.
            manager.Connect(new ConnectToEndPointMessage(new ConnectionEndPoint(string.Empty, "127.0.0.1", TestWebSocketServer.Port), Protocol));
        });

        // Whichever task finishes first decides; if neither finishes within Timeout, a
        // TimeoutException is thrown.
        var first = await Task.WhenAny(connected.Task, failed.Task).WaitAsync(Timeout);
        if (first == failed.Task)
        {
            // Reading Result does not block here, since the failed task has already completed.
            throw new Xunit.Sdk.XunitException("Connecting failed: " + failed.Task.Result.Exception);
        }

        return manager;
    }

    private async Task<OperationResultArgs> SendRequestAsync(IPipelineManager manager, object request)
    {
        var completed = new TaskCompletionSource<OperationResultArgs>(TaskCreationOptions.RunContinuationsAsynchronously);
        await RunOnMainThreadAsync(() =>
        {
            // SendRequest and the Complete subscription run in one main-thread action, so nothing
            // queued on the main thread can run between them.
            var serverRequest = manager.SendRequest(request);
            serverRequest.Complete += args => completed.TrySetResult(args);
        });

        return await completed.Task.WaitAsync(Timeout);
    }

    private IPipelineManagerFactory<ICIdPipelineFactory> CreatePipelineManagerFactory()
    {
        // Every member of this configuration answers false, zero or null.
        var buildConfiguration = DefaultsProxy.Create<IBuildConfiguration>();
        var bufferPoolService = new BufferPoolService();
        var protoMessageMapper = new ProtobufMessageMapper(new ProtoMessageTypesProvider());
        var protoMessageSerializer = new ProtoMessageSerializer(protoMessageMapper, bufferPoolService);
        // Mappings are set up before the serializer is handed to the handler and pipeline
        // factories.
        protoMessageSerializer.InitializeMappings();
        var networkActivityLogger = new NetworkActivityLogger(buildConfiguration, _ => null);
        var handlerFactory = new ConnectionPipelineHandlerFactory(new ConnectionBufferFactory(), protoMessageSerializer,
            new HttpTextSerializer(), buildConfiguration, protoMessageMapper);
        var protoObjectLogger = new ProtoObjectLogger(buildConfiguration, DefaultsProxy.Create<IVerboseLoggingProvider>());

        // The socket layer is the SSL-encrypted connection factory, which is why the test server
        // must speak TLS.
        var pipelineFactory = new CIdPipelineFactory(networkActivityLogger, handlerFactory, protoMessageMapper,
            protoMessageSerializer, protoObjectLogger, buildConfiguration, _mainThread,
            new SslEncryptedConnectionFactory(bufferPoolService), new SocketBytesReceivedEventSource(_mainThread),
            new FatalUnlessWouldBlock());

        var serverRequestFactory = new ServerRequestFactory(_mainThread, new ProtoErrorCodeTranslator());
        var commandIdGenerator = new CommandIdGenerator();

        // The lambda builds one PipelineManager per Create call. All of them share this
        // commandIdGenerator and serverRequestFactory, and each gets a fresh FinalInboundHandler.
        return new PipelineManagerFactory<ICIdPipelineFactory>(
            (loggerFactory, factory) => new PipelineManager(loggerFactory, factory, () => new FinalInboundHandler(),
                commandIdGenerator, serverRequestFactory, new MaintenanceModeExitEventSource(),
                new MaintenanceErrorResponseEventSource(new MaintenanceErrorCodeService()), networkActivityLogger),
            pipelineFactory);
    }

    private Task RunOnMainThreadAsync(Action action)
    {
        return _mainThread.ExecuteAsync(action, "test");
    }

    /// <summary>
    /// ExecuteAsync gives no value back, so the result is captured in a local inside the action and
    /// returned once it has run.
    /// </summary>
    private async Task<T> RunOnMainThreadAsync<T>(Func<T> func)
    {
        var result = default(T);
        await _mainThread.ExecuteAsync(() => { result = func(); }, "test");
        return result;
    }

    /// <summary>
    /// Every IOException counts as fatal unless its inner SocketException reports WouldBlock.
    /// Without an inner SocketException the comparison is with null, which is also fatal.
    /// </summary>
    private sealed class FatalUnlessWouldBlock : ISocketExceptionHandler
    {
        public bool IsFatalException(IOException exception)
        {
            return (exception.InnerException as System.Net.Sockets.SocketException)?.SocketErrorCode != System.Net.Sockets.SocketError.WouldBlock;
        }
    }
}
