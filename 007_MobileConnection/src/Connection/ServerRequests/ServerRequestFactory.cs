/*
 * Creates server requests. ServerRequest tracks a sent command through the final inbound handler.
 * DisconnectedSentRequest reports a connection error right away when nothing could be sent. The
 * singleton holds the dispatcher and error translator that these requests need.
 */
using Core.Container;
using Core.Tools.Threading.Dispatcher;
using JetBrains.Annotations;
using Mobile.Connection.Handlers.Inbound;
using Mobile.Domain.Connection;

namespace Mobile.Connection.Connection.ServerRequests
{
    [Export(InstanceKind.Singleton, typeof(IServerRequestFactory))]
    public class ServerRequestFactory : IServerRequestFactory
    {
        [NotNull] private readonly IMainThreadDispatcher _mainThreadDispatcher;
        [NotNull] private readonly IProtoErrorCodeTranslator _protoErrorCodeTranslator;

        public ServerRequestFactory(
            [NotNull] IMainThreadDispatcher mainThreadDispatcher,
            [NotNull] IProtoErrorCodeTranslator protoErrorCodeTranslator)
        {
            _mainThreadDispatcher = mainThreadDispatcher;
            _protoErrorCodeTranslator = protoErrorCodeTranslator;
        }

        public IServerRequest CreateServerRequest(string cmdId, IFinalInboundHandler finalHandler)
        {
            // The finalHandler is passed in per call, so each request listens to the handler of
            // the pipeline that sent it.
            return new ServerRequest(cmdId, finalHandler, _protoErrorCodeTranslator);
        }

        public IServerRequest CreateDisconnectedServerRequest()
        {
            // Used when there is no connection; the request completes with ConnectionError on the
            // main thread.
            return new DisconnectedSentRequest(_mainThreadDispatcher);
        }
    }
}
