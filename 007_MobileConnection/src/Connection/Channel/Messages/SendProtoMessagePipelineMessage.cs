using Core.Protobuf.Common;

namespace Mobile.Connection.Connection.Channel.Messages;

/// <summary>
/// A request already wrapped in its ProtoMessage envelope, waiting to be turned into bytes.
/// </summary>
public sealed class SendProtoMessagePipelineMessage : IOutboundPipelineMessage
{
    public SendProtoMessagePipelineMessage(ProtoMessage protoMessage)
    {
        ProtoMessage = protoMessage;
    }

    public ProtoMessage ProtoMessage { get; }
}
