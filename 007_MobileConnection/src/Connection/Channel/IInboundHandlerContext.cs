namespace Mobile.Connection.Connection.Channel;

/// <summary>
/// Context of an inbound handler: SendInboundStream forwards to the next inbound handler.
/// </summary>
public interface IInboundHandlerContext : IPipelineHandlerContext
{
}
