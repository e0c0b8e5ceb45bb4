/*
 * Declares typed messaging: handlers subscribe and unsubscribe per message type, messages are sent
 * or handled, and a request can be sent expecting a response type, filtered by a predicate that
 * defaults to null; MessageHandled reports handled messages.
 */
using System;
using Mobile.AlgoModel.Messages;

namespace Mobile.AlgoModel.Dispatchers;

public interface IMessageExchanger
{
    void Subscribe<T>(Action<T> handler) where T : Message;

    void Unsubscribe<T>(Action<T> handler) where T : Message;

    void SendMessage(Message message);

     void SendMessageWithResponse<TRequestMessage, TResponseMessage>(
        TRequestMessage requestMessage,
        Func<TResponseMessage, bool> predicate = null)
        where TRequestMessage : Message
        where TResponseMessage : Message;

    void HandleMessage(Message message);

    event Action<Message> MessageHandled;
}
