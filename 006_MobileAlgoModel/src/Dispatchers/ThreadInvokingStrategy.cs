/*
 * Invoke adds messages to a blocking queue from any thread. One background thread, started by the
 * first Init, takes them off in order and passes each to the handler. A handler exception is
 * reported through ExecutionError and the loop goes on. _sync orders Init, Invoke and Dispose, so
 * no Add can happen after CompleteAdding.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using Core.Tools.Extensions;
using Mobile.AlgoModel.Messages;
using Mobile.AlgoModel.Threading;

namespace Mobile.AlgoModel.Dispatchers;

/// <summary>
/// Handles messages one by one, in order, on a thread of its own (an algo thread). Dispose lets the
/// thread finish the messages already queued and end.
/// </summary>
public sealed class ThreadInvokingStrategy : IInvokingStrategy
{
    private readonly BlockingCollection<Message> _queue = new(new ConcurrentQueue<Message>());
    private readonly object _sync = new();
    private readonly string _threadName;
    private Action<Message> _messageHandler;
    private Thread _thread;

    public ThreadInvokingStrategy(string threadName)
    {
        _threadName = threadName;
    }

    public event EventHandler<ExceptionEventArgs> ExecutionError;

    public void Init(Action<Message> messageHandler)
    {
        lock (_sync)
        {
            // A later Init replaces the handler but starts no second thread.
            _messageHandler = messageHandler;
            if (_thread != null)
            {
                return;
            }

            // A background thread does not keep the process alive on exit.
            _thread = new Thread(Run) { IsBackground = true, Name = _threadName };
            _thread.Start();
        }
    }

    public void Invoke(Message message)
    {
        lock (_sync)
        {
            // Once Dispose has run, messages are dropped without error. Checking inside the lock
            // keeps Add from racing CompleteAdding.
            if (!_queue.IsAddingCompleted)
            {
                _queue.Add(message);
            }
        }
    }

    /// <summary>
    /// This takes messages from the same queue as the worker thread, so any message taken here is
    /// never passed to the handler.
    /// </summary>
    public IEnumerable<Message> DequeueAll()
    {
        var messages = new List<Message>();
        while (_queue.TryTake(out var message))
        {
            messages.Add(message);
        }

        return messages;
    }

    public void Dispose()
    {
        lock (_sync)
        {
            _queue.CompleteAdding();
        }
    }

    private void Run()
    {
        // The loop blocks while the queue is empty and ends once adding is complete and the queue
        // is drained.
        foreach (var message in _queue.GetConsumingEnumerable())
        {
            try
            {
                _messageHandler?.Invoke(message);
            }
            catch (Exception exception)
            {
                // The exception is caught per message, so one failing message does not stop the
                // messages after it.
                ExecutionError.Raise(this, new ExceptionEventArgs(exception));
            }
        }
    }
}
