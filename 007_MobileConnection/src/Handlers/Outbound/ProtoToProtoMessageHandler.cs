/*
 * Wraps outbound protobuf requests in a ProtoMessage envelope. A SendRequestMessage whose request
 * has a payload type in the mapper is wrapped with its command id and that payload type, then sent
 * on as a SendProtoMessagePipelineMessage. A request without one is logged at info and dropped.
 * Messages of other kinds pass through unchanged.
 */
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Protobuf.Common;
using Mobile.Connection.Connection.Channel;
using Mobile.Connection.Connection.Channel.Messages;
using Mobile.Connection.Connection.Pipelines;
using Mobile.Connection.Serialization;

namespace Mobile.Connection.Handlers.Outbound
{
    [Export(InstanceKind.SingleInstance, typeof(IProtoToProtoMessageHandler))]
    public class ProtoToProtoMessageHandler : IProtoToProtoMessageHandler
    {
        private readonly ILogger _logger;
        private readonly IProtoMessageMapper _protoMessageMapper;
        private readonly IProtoMessageSerializer _protoMessageSerializer;

        public ProtoToProtoMessageHandler(IProtoMessageMapper protoMessageMapper, IProtoMessageSerializer protoMessageSerializer, ILogger logger)
        {
            _logger = logger;
            _protoMessageMapper = protoMessageMapper;
            _protoMessageSerializer = protoMessageSerializer;
        }

        public void HandleOutboundStream(IOutboundHandlerContext context, IOutboundPipelineMessage message)
        {
            if (message is SendRequestMessage requestMessage)
            {
                var request = requestMessage.ProtoRequest;
                // Checking the mapper first means GetPayloadTypeForMessage in MakeProtoMessage is
                // only called for requests the mapper knows.
                if (_protoMessageMapper.HasPayloadType(request))
                {
                    var protoMessage = MakeProtoMessage(request, requestMessage.CmdId);
                    var pipelineMessage = new SendProtoMessagePipelineMessage(protoMessage);
                    context.SendOutboundStream(pipelineMessage);
                }
                else
                {
                    LogUnrecognizedMessage(request);
                }
                // Both branches stop here, so the original SendRequestMessage never continues past
                // this handler.
                return;
            }
            context.SendOutboundStream(message);
        }

        private void LogUnrecognizedMessage(object message)
        {
            // Logs the runtime type only, not the request content.
            _logger.Info("Message of type {0} is not recognized.", message.GetType());
        }

        private ProtoMessage MakeProtoMessage(object protoObject, string cmdId)
        {
            var payloadType = _protoMessageMapper.GetPayloadTypeForMessage(protoObject);
            return _protoMessageSerializer.WrapInProtoMessage(protoObject, cmdId, payloadType);
        }
    }
}
