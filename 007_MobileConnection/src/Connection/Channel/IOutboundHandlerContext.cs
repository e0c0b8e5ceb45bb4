namespace Mobile.Connection.Connection.Channel;

/// <summary>
/// Context of an outbound handler: SendOutboundStream forwards to the next outbound handler.
/// </summary>
public interface IOutboundHandlerContext : IPipelineHandlerContext
{
}
