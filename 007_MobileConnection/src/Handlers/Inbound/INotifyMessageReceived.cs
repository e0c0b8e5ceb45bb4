/*
 * Raises MessageReceived with each inbound pipeline message it gets.
 */
using System;
using Mobile.Connection.Connection.Channel;

namespace Mobile.Connection.Handlers.Inbound
{
    public interface INotifyMessageReceived
    {
        event Action<IInboundPipelineMessage> MessageReceived;
    }
}
