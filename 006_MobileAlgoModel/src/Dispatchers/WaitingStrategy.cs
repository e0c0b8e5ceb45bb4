/*
 * Queues messages from any thread and lets one caller block until a matching message has been
 * handled. BeginWait arms a typed predicate, but only while nothing is queued or deferred. EndWait
 * then drains the queue: it passes messages that can be processed in data mode to the handler set
 * by Init and defers the rest. It stops when the predicate matches or when Dispose signals the
 * break event. DequeueAll yields the deferred messages first and then whatever is still queued.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;

using Core.Tools.Extensions;

using Mobile.AlgoModel.Extensions;
using Mobile.AlgoModel.Messages;
using Mobile.AlgoModel.Threading;

namespace Mobile.AlgoModel.Dispatchers
{
    public class WaitingStrategy : IWaitingStrategy
    {
        public event EventHandler<ExceptionEventArgs> ExecutionError;

        /// <summary>
        /// Starts set and is reset only inside EndWait when the queue looks empty, so a message
        /// enqueued before waiting begins is not missed.
        /// </summary>
        private readonly ManualResetEventSlim _addedEvent = new ManualResetEventSlim(true);
        private readonly ManualResetEventSlim _breakEvent = new ManualResetEventSlim(false);
        private readonly List<Message> _notHandledMessages = new List<Message>();
        private readonly ConcurrentQueue<Message> _queue = new ConcurrentQueue<Message>();
        private Action<Message> _messageHandler;
        private Func<Message, bool> _predicate;

        public void Init(Action<Message> messageHandler)
        {
            _messageHandler = messageHandler;
        }

        public void Invoke(Message message)
        {
            _queue.Enqueue(message);
            _addedEvent.Set();
        }

        public IEnumerable<Message> DequeueAll()
        {
            foreach (var notHandledMessage in _notHandledMessages)
            {
                yield return notHandledMessage;
            }

            _notHandledMessages.Clear();

            while (_queue.TryDequeue(out var message))
            {
                yield return message;
            }
        }

        public bool IsWaiting => _predicate != null;

        public void BeginWait<TMessage>(Func<TMessage, bool> predicate) where TMessage : Message
        {
            // Arming a wait while messages are pending would let EndWait handle them out of order
            // relative to DequeueAll.
            if (_predicate != null || _notHandledMessages.Count > 0 || _queue.Count > 0)
            {
                throw new InvalidOperationException();
            }

            // Messages of any other type never match.
            _predicate = message => message is TMessage messageAsType && predicate(messageAsType);
        }

        public void EndWait()
        {
            var eventSignals = new[] { _breakEvent.WaitHandle, _addedEvent.WaitHandle };
            while (!_breakEvent.IsSet)
            {
                if (_queue.IsEmpty)
                {
                    // The queue is checked again after the reset. A message enqueued before the
                    // reset is seen by that check, and one enqueued after it sets the event again.
                    // WaitAny returns 0 only for the break event.
                    _addedEvent.Reset();
                    if (_queue.IsEmpty && WaitHandle.WaitAny(eventSignals) == 0)
                    {
                        break;
                    }
                }

                if (_queue.TryDequeue(out var message))
                {
                    if (message.IsProcessableInDataMode())
                    {
                        _messageHandler.Raise(message);

                        // A null predicate (EndWait without BeginWait) also ends the wait, after
                        // the first handled message.
                        if (_predicate?.Invoke(message) != false)
                        {
                            _predicate = null;
                            break;
                        }
                    }
                    else
                    {
                        // Kept aside so DequeueAll returns them ahead of later queued messages, in
                        // arrival order.
                        _notHandledMessages.Add(message);
                    }
                }
            }
        }

        /// <summary>
        /// Setting the break event wakes an EndWait blocked in WaitAny and stops its loop.
        /// </summary>
        public void Dispose()
        {
            _breakEvent.Set();
            _predicate = null;
        }
    }
}
