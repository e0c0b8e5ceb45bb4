/*
 * Sits at the end of the inbound pipeline and publishes every message through MessageReceived.
 * On<T> hands out one cached subscription per requested type, created on first request; each
 * subscription filters the event stream down to messages of that type.
 */
using System;
using System.Collections.Generic;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Connection.Connection.Channel;
using Mobile.Connection.Connection.Pipelines;

namespace Mobile.Connection.Handlers.Inbound
{
    [Export(InstanceKind.SingleInstance, typeof(IFinalInboundHandler))]
    public sealed class FinalInboundHandler : IFinalInboundHandler, INotifyMessageReceived
    {
        private readonly Dictionary<Type, object> _serverResponsesMap = new Dictionary<Type, object>();

        public void HandleInboundStream(IInboundHandlerContext context, IInboundPipelineMessage message)
        {
            MessageReceived.Raise(message);
        }

        public IMessageSubscription<T> On<T>()
        {
            return (IMessageSubscription<T>)_serverResponsesMap.GetOrCreateItem(typeof(T), () => new FinalInboundStreamMessageSubscription<T>(this));
        }
        public event Action<IInboundPipelineMessage> MessageReceived;
    }
}
