/*
 * Extends the invoking strategy with waiting for a message of a given type that matches a
 * predicate, ended by EndWait.
 */
using System;
using Mobile.AlgoModel.Messages;

namespace Mobile.AlgoModel.Dispatchers;

public interface IWaitingStrategy : IInvokingStrategy
{
    bool IsWaiting { get; }
    void BeginWait<TMessage>(Func<TMessage, bool> predicate) where TMessage : Message;
    void EndWait();
}
