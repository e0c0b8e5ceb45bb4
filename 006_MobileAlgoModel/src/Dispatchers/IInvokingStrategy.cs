/*
 * Declares a disposable strategy that is initialised with a message handler, invokes messages,
 * reports execution errors through an event and can hand back all queued messages.
 */
using System;
using System.Collections.Generic;
using Mobile.AlgoModel.Messages;
using Mobile.AlgoModel.Threading;

namespace Mobile.AlgoModel.Dispatchers;

public interface IInvokingStrategy : IDisposable
{
    event EventHandler<ExceptionEventArgs> ExecutionError;
    void Init(Action<Message> messageHandler);
    void Invoke(Message message);
    IEnumerable<Message> DequeueAll();
}
