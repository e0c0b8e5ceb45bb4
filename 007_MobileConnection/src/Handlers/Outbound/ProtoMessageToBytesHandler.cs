/*
 * Final outbound conversion to bytes: a SendProtoMessagePipelineMessage is serialized and replaced
 * by a SendBytesMessage, and every other message is forwarded unchanged.
 */
using Mobile.Connection.Connection.Channel;
using Mobile.Connection.Connection.Channel.Messages;
using Mobile.Connection.Connection.Pipelines;
using Mobile.Connection.Serialization;

namespace Mobile.Connection.Handlers.Outbound
{
    public class ProtoMessageToBytesHandler : IProtoMessageToBytesHandler
    {
        private readonly IProtoMessageSerializer _protoMessageSerializer;
        
        public ProtoMessageToBytesHandler(IProtoMessageSerializer protoMessageSerializer)
        {
            _protoMessageSerializer = protoMessageSerializer;
        }

        public void HandleOutboundStream(IOutboundHandlerContext context, IOutboundPipelineMessage message)
        {
            // Matching is by runtime type, so any subclass of SendProtoMessagePipelineMessage is
            // serialized too.
            if (message is SendProtoMessagePipelineMessage sendMessageRequest)
            {
                HandleProtoMessagePipelineMessage(context, sendMessageRequest);
                // Returning here keeps the envelope itself from going further down the outbound
                // stream; only its bytes continue.
                return;
            }
            
            context.SendOutboundStream(message);
        }

        private void HandleProtoMessagePipelineMessage(IPipelineHandlerContext context, SendProtoMessagePipelineMessage message)
        {
            var sendBytesMessage = new SendBytesMessage(_protoMessageSerializer.SerializeProtoMessageNew(message.ProtoMessage));
            context.SendOutboundStream(sendBytesMessage);
        }
    }
}
