/*
 * Creates the handler that turns inbound bytes into proto messages and the handler that turns
 * outbound proto messages back into bytes; the decoder also takes a shouldThrow flag.
 */
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Connection.Handlers.Inbound;
using Mobile.Connection.Handlers.Outbound;

namespace Mobile.Connection.Handlers;

public interface IConnectionPipelineHandlerFactory
{
    IBytesToProtoOrProtoMessageHandler CreateBytesToProtoOrProtoMessageHandler(LoggerFactory loggerFactory, bool shouldThrow);

    IProtoMessageToBytesHandler CreateProtoMessageToBytesHandler();
}
