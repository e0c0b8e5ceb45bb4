/*
 * Typed view over the final handler's event: it subscribes in its constructor and re-raises
 * Received only for messages that are T; a null message fails the type test and is ignored.
 */
using System;
using Core.Tools.Extensions;
using Mobile.Connection.Connection.Channel;
using Mobile.Connection.Connection.Pipelines;

namespace Mobile.Connection.Handlers.Inbound
{
    public class FinalInboundStreamMessageSubscription<T> : IMessageSubscription<T>
    {
        public FinalInboundStreamMessageSubscription(INotifyMessageReceived finalInboundHandler)
        {
            finalInboundHandler.MessageReceived += OnMessageReceived;
        }

        private void OnMessageReceived(IInboundPipelineMessage? pipelineMessage)
        {
            if (pipelineMessage is T casted)
            {
                Received.Raise(casted);
            }
        }

        public event Action<T> Received;
    }
}
