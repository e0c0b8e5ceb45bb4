/*
 * Logs outgoing requests and forwards every outbound message unchanged. Only SendRequestMessage
 * bodies that the mapper has a payload type for are logged: at trace level for types listed for
 * trace logging, and at info otherwise. Every logged body is also handed to the UI-tests logger.
 * The container export registers it both as ISentMessageLogHandler and as an IOutboundHandler.
 */
using System.Linq;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Connection.Connection.Channel;
using Mobile.Connection.Connection.Channel.Messages;
using Mobile.Connection.Connection.Pipelines;
using Mobile.Connection.Handlers.InboundAndOutbound;
using Mobile.Connection.Log;

namespace Mobile.Connection.Handlers.Outbound
{
    [Export(InstanceKind.SingleInstance, typeof(ISentMessageLogHandler), typeof(IOutboundHandler))]
    public class SentMessageLogHandler : ISentMessageLogHandler
    {
        private readonly ILogger _logger;
        private readonly IProtoMessageMapper _protoMessageMapper;
        private readonly IProtoObjectLogger _protoObjectLogger;
        public SentMessageLogHandler(IProtoMessageMapper protoMessageMapper, LoggerFactory loggerFactory, IProtoObjectLogger protoObjectLogger)
        {
            _logger = loggerFactory.GetLogger<SentMessageLogHandler>();
            _protoMessageMapper = protoMessageMapper;
            _protoObjectLogger = protoObjectLogger;
        }

        public void HandleOutboundStream(IOutboundHandlerContext context, IOutboundPipelineMessage message)
        {
            if (message is SendRequestMessage requestMessage)
            {
                var protoObject = requestMessage.ProtoRequest;
                // Requests without a payload type are not logged but are still forwarded below.
                if (_protoMessageMapper.HasPayloadType(protoObject))
                {
                    LogProtoMessage(protoObject, requestMessage.CmdId);
                }
            }

            context.SendOutboundStream(message);
        }

        private void LogProtoMessage(object protoObject, string cmdId)
        {
            if (ProtoLogLevelHelper.TraceLoggedProtoTypes.Contains(protoObject.GetType()))
            {
                _logger.Trace("Sent#{0}: {1}", cmdId, _protoObjectLogger.GetLogMessageFor(protoObject));
            }
            else
            {
                _logger.Info("Sent#{0}: {1}", cmdId, _protoObjectLogger.GetLogMessageFor(protoObject));
            }

            // Called at both log levels, unlike the receive-side log handler, which skips it for
            // trace-level types.
            UITestsRequestResponseLogger.Log(protoObject);
        }
    }
}
