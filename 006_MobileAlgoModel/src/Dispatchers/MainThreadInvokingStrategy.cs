using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Core.Tools.Extensions;
using Core.Tools.Threading.Dispatcher;
using Mobile.AlgoModel.Messages;
using Mobile.AlgoModel.Threading;

namespace Mobile.AlgoModel.Dispatchers;

/// <summary>
/// Handles each message on the main thread, in the order they were invoked; messages not yet
/// handled when the strategy is disposed are dropped.
/// </summary>
public sealed class MainThreadInvokingStrategy : IInvokingStrategy
{
    private readonly CancellationTokenSource _cancellationTokenSource = new();
    private readonly IMainThreadDispatcher _mainThreadDispatcher;
    private Action<Message> _messageHandler;

    public MainThreadInvokingStrategy(IMainThreadDispatcher mainThreadDispatcher)
    {
        _mainThreadDispatcher = mainThreadDispatcher;
    }

    public event EventHandler<ExceptionEventArgs> ExecutionError;

    public void Init(Action<Message> messageHandler)
    {
        _messageHandler = messageHandler;
    }

    public void Invoke(Message message)
    {
        if (_cancellationTokenSource.IsCancellationRequested)
        {
            return;
        }

        _mainThreadDispatcher.ExecuteAsync(() => Run(message), $"MainThreadInvokingStrategy.{message}", DispatcherPriority.Normal, _cancellationTokenSource.Token);
    }

    /// <summary>
    /// The messages wait in the main-thread dispatcher's queue, not here, so there is nothing to
    /// take back.
    /// </summary>
    public IEnumerable<Message> DequeueAll()
    {
        return Enumerable.Empty<Message>();
    }

    public void Dispose()
    {
        _cancellationTokenSource.Cancel();
    }

    private void Run(Message message)
    {
        try
        {
            _messageHandler?.Invoke(message);
        }
        catch (Exception exception)
        {
            ExecutionError.Raise(this, new ExceptionEventArgs(exception));
        }
    }
}
