namespace Mobile.Connection.Connection.Channel;

/// <summary>
/// What a handler can do with a message: pass it inbound or send something outbound.
/// </summary>
public interface IPipelineHandlerContext
{
    void SendInboundStream(IInboundPipelineMessage message);

    void SendOutboundStream(IOutboundPipelineMessage message);
}
