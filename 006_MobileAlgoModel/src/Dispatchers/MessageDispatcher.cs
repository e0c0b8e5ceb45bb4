using System;
using System.Collections.Generic;
using System.Linq;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Mobile.AlgoModel.Messages;
using Mobile.AlgoModel.Threading;

namespace Mobile.AlgoModel.Dispatchers;

/// <summary>
/// One side of a main-thread/algo-thread pair. Messages sent here go to the addressee, which hands
/// them to the thread of its invoking strategy; there the handlers subscribed for the message type
/// (or a base type of it) run, then MessageHandled is raised. While this side waits for a response,
/// incoming messages go to the waiting strategy instead: data messages are handled at once on the
/// waiting thread, the others are handed back to the invoking strategy when the wait ends.
/// </summary>
public sealed class MessageDispatcher : IMessageDispatcher
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(MessageDispatcher));

    private readonly Dictionary<Type, List<(Delegate Handler, Action<Message> Invoke)>> _handlers = new();
    private readonly IInvokingStrategy _invokingStrategy;
    private readonly string _name;
    private readonly object _sync = new();
    private readonly IWaitingStrategy _waitingStrategy;
    private IMessageDispatcher _addressee;
    private bool _isDisposed;
    private bool _isStopping;
    private bool _isWaiting;

    public MessageDispatcher(string name, IInvokingStrategy invokingStrategy, IWaitingStrategy waitingStrategy)
    {
        _name = name;
        _invokingStrategy = invokingStrategy;
        _waitingStrategy = waitingStrategy;

        _invokingStrategy.ExecutionError += OnExecutionError;
        _waitingStrategy.ExecutionError += OnExecutionError;
        _waitingStrategy.Init(Handle);
        _invokingStrategy.Init(Handle);
    }

    public event Action<Message> MessageHandled;

    public event Action StopRequested;

    public void SetAddressee(IMessageDispatcher messageDispatcher)
    {
        _addressee = messageDispatcher;
    }

    /// <summary>
    /// Makes the two dispatchers each other's addressee.
    /// </summary>
    public void Join(IMessageDispatcher addressee)
    {
        SetAddressee(addressee);
        addressee.SetAddressee(this);
    }

    public void Subscribe<T>(Action<T> handler) where T : Message
    {
        lock (_sync)
        {
            if (!_handlers.TryGetValue(typeof(T), out var handlers))
            {
                handlers = new();
                _handlers.Add(typeof(T), handlers);
            }

            handlers.Add((handler, message => handler((T)message)));
        }
    }

    public void Unsubscribe<T>(Action<T> handler) where T : Message
    {
        lock (_sync)
        {
            if (_handlers.TryGetValue(typeof(T), out var handlers))
            {
                var index = handlers.FindIndex(item => Equals(item.Handler, handler));
                if (index >= 0)
                {
                    handlers.RemoveAt(index);
                }
            }
        }
    }

    public void SendMessage(Message message)
    {
        var addressee = _addressee ?? throw new InvalidOperationException($"Dispatcher {_name} has no addressee.");
        addressee.HandleMessage(message);
    }

    /// <summary>
    /// Sends the request and blocks the calling thread until a response of the given type that
    /// matches the predicate has been handled, or until the dispatcher stops.
    /// </summary>
    public void SendMessageWithResponse<TRequestMessage, TResponseMessage>(TRequestMessage requestMessage,
        Func<TResponseMessage, bool> predicate = null)
        where TRequestMessage : Message
        where TResponseMessage : Message
    {
        lock (_sync)
        {
            if (_isStopping)
            {
                return;
            }

            _waitingStrategy.BeginWait(predicate ?? (_ => true));
            _isWaiting = true;
        }

        try
        {
            SendMessage(requestMessage);
            _waitingStrategy.EndWait();
        }
        finally
        {
            lock (_sync)
            {
                _isWaiting = false;
                // Messages set aside during the wait, or that came after the response, are handled
                // later in their turn.
                foreach (var message in _waitingStrategy.DequeueAll().ToArray())
                {
                    if (!_isStopping)
                    {
                        _invokingStrategy.Invoke(message);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Accepts a message from the addressee; it is handled on this dispatcher's thread.
    /// </summary>
    public void HandleMessage(Message message)
    {
        lock (_sync)
        {
            if (_isStopping)
            {
                return;
            }

            if (_isWaiting)
            {
                _waitingStrategy.Invoke(message);
            }
            else
            {
                _invokingStrategy.Invoke(message);
            }
        }
    }

    /// <summary>
    /// Stops accepting messages and breaks a pending wait. The messages already queued are handled,
    /// then StopRequested is raised on the dispatcher's thread.
    /// </summary>
    public void BeginStop()
    {
        lock (_sync)
        {
            if (_isStopping)
            {
                return;
            }

            _isStopping = true;
            _waitingStrategy.Dispose();
            _invokingStrategy.Invoke(new StopHandlingMessage());
        }
    }

    public void Dispose()
    {
        BeginStop();

        lock (_sync)
        {
            if (_isDisposed)
            {
                return;
            }

            _isDisposed = true;
        }

        _invokingStrategy.Dispose();
        _invokingStrategy.ExecutionError -= OnExecutionError;
        _waitingStrategy.ExecutionError -= OnExecutionError;
    }

    private void Handle(Message message)
    {
        if (message.StrategyKind == MessageStrategyKind.StopHandling)
        {
            StopRequested.Raise();
            return;
        }

        Action<Message>[] handlers;
        lock (_sync)
        {
            handlers = GetHandlers(message.GetType()).ToArray();
        }

        foreach (var handler in handlers)
        {
            handler(message);
        }

        MessageHandled.Raise(message);
    }

    private IEnumerable<Action<Message>> GetHandlers(Type messageType)
    {
        for (var type = messageType; type != null && type != typeof(object); type = type.BaseType)
        {
            if (_handlers.TryGetValue(type, out var handlers))
            {
                foreach (var handler in handlers)
                {
                    yield return handler.Invoke;
                }
            }
        }
    }

    private void OnExecutionError(object sender, ExceptionEventArgs args)
    {
        _logger.Error(args.Exception, $"Message handling failed in {_name}");
    }

    /// <summary>
    /// The last message a stopping dispatcher hands to its thread.
    /// </summary>
    private sealed class StopHandlingMessage : Message
    {
        public override MessageStrategyKind StrategyKind => MessageStrategyKind.StopHandling;
    }
}
