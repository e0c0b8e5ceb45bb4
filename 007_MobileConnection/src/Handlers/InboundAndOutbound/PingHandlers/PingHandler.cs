/*
 * Measures round-trip time for ping requests. An outbound request implementing IPingRequest is
 * swallowed and replaced by a ProtoProxyPingReq while a stopwatch starts. The matching
 * ProtoProxyPingRes stops it, and the factory's responses for the elapsed time are sent inbound
 * before the pong itself. Only one ping may be outstanding at a time.
 */
using System;
using Core.Protobuf.Server.Common;
using Core.Tools.Time;
using Mobile.Connection.Connection.Channel;
using Mobile.Connection.Connection.Channel.Messages;
using Mobile.Connection.Connection.Pipelines;
using Mobile.Connection.Connection.Requests;

namespace Mobile.Connection.Handlers.InboundAndOutbound.PingHandlers
{
    public class PingHandler : IInboundHandler, IOutboundHandler, IDisposable
    {
        private readonly IPingResponseFactory _pingResponseFactory;
        private readonly IStopwatchFactory _stopwatchFactory;
        /// <summary>
        /// Non-null exactly while a ping is outstanding; cleared by its response or by a
        /// disconnect.
        /// </summary>
        private IStopwatch _pingStopwatch;

        public PingHandler(IStopwatchFactory stopwatchFactory, IPingResponseFactory pingResponseFactory)
        {
            _stopwatchFactory = stopwatchFactory;
            _pingResponseFactory = pingResponseFactory;
        }

        public void HandleInboundStream(IInboundHandlerContext context, IInboundPipelineMessage message)
        {
            if (message is DisconnectedMessage)
            {
                // Dropping the stopwatch on disconnect lets the first ping after reconnecting pass
                // the one-at-a-time check.
                _pingStopwatch = null;
            }
            else if (message is ReceivedResponseOrEventPipelineMessage
                {
                    ResponseOrEvent: ProtoProxyPingRes _
                } &&
                _pingStopwatch != null)
            {
                _pingStopwatch.Stop();
                var elapsed = _pingStopwatch.Elapsed;
                var responses = _pingResponseFactory.CreateResponse(elapsed);
                _pingStopwatch = null;
                foreach (var response in responses)
                {
                    context.SendInboundStream(new ReceivedResponseOrEventPipelineMessage(response));
                }
            }

            // Every inbound message, including the pong and the disconnect, is forwarded after any
            // generated responses; a pong with no outstanding ping is just forwarded.
            context.SendInboundStream(message);
        }

        public void HandleOutboundStream(IOutboundHandlerContext context, IOutboundPipelineMessage message)
        {
            if (message is SendRequestMessage
                {
                    ProtoRequest: IPingRequest
                })
            {
                if (_pingStopwatch != null)
                {
                    // A second ping before the first is answered or the connection drops throws,
                    // rather than overwriting the running stopwatch.
                    throw new InvalidOperationException("Only one ping request per time is allowed");
                }
                
                _pingStopwatch = _stopwatchFactory.Create();
                _pingStopwatch.Start();
                context.SendOutboundStream(new SendRequestMessage(new ProtoProxyPingReq()));
                return; // to not forward PingRequest to the end
            }

            context.SendOutboundStream(message);
        }

        public void Dispose()
        {
        }
    }
}
