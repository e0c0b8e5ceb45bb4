/*
 * A one-shot promise that moves once from pending to either completed, with Result set by
 * RaiseCompleted, or cancelled through the token registered in the constructor. Whichever comes
 * first wins, and the later one is ignored. Each transition disposes the registration through
 * Cleanup, calls a copy of the matching listener list, then empties both lists. Handlers added
 * after a transition are called at once or dropped, as the event accessors decide. Both
 * transitions compare the current thread with the constructing thread and only log on a mismatch.
 * The static Promise class builds promises that are completed from the start.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.Promises;

namespace Mobile.Domain.Promises;

public static class Promise
{
    public static Promise<TResult> WithResult<TResult>(TResult result) where TResult : PromiseResult
    {
        return new Promise<TResult>(result);
    }
}

public class Promise<TResult> : IPromise<TResult>
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger("Promise");
    /// <summary>
    /// Set only by the token-based constructor; a promise built from a ready result keeps 0 here.
    /// </summary>
    private readonly int _ownThreadId;
    private readonly List<Action> _cancelledEventListeners = new();
    private readonly List<Action<TResult>> _completedEventListeners = new();
    /// <summary>
    /// Stays default when nothing was registered, which Cleanup checks before disposing.
    /// </summary>
    private CancellationTokenRegistration _cancellationTokenRegistration;
    protected CancellationToken CancellationToken;

    /// <summary>
    /// A promise that no token can cancel.
    /// </summary>
    public Promise() : this(CancellationToken.None)
    {
    }

    public Promise(IPublicCancellationToken cancellationToken) : this(cancellationToken.SystemThreadingToken)
    {
    }
    
    /// <summary>
    /// A null token is CancellationToken.None.
    /// </summary>
    public Promise(CancellationToken? cancellationToken) : this(cancellationToken ?? CancellationToken.None)
    {
    }

    public Promise(CancellationToken cancellationToken)
    {
        // Register runs its callback on whichever thread cancels the source, and
        // OnCancelledPrivate checks that thread against this id.
        _ownThreadId = Environment.CurrentManagedThreadId;
        CancellationToken = cancellationToken;

        if (!CancellationToken.IsCancellationRequested)
        {
            _cancellationTokenRegistration = CancellationToken.Register(OnCancelledPrivate);
        }
        else
        {
            // Register would call OnCancelledPrivate synchronously inside the constructor for a
            // token that is already cancelled. Setting the flag directly skips the listener and
            // OnCancelled path.
            IsCancelled = true;
        }
    }

    public Promise(TResult result)
    {
        // A null Result means pending, so a null here would build a promise that never reports
        // completion.
        if (result == null) throw new ArgumentNullException("result");

        Result = result;
        CancellationToken = CancellationToken.None;
    }

    protected bool IsCancelled { get; private set; }
    protected TResult Result { get; private set; }

    /// <summary>
    /// Completion is signalled only by a non-null Result, which is why both entry points reject
    /// null.
    /// </summary>
    public bool IsCompleted => Result != null;

    public event Action<TResult> Completed
    {
        add
        {
            // A cancelled promise never completes, because RaiseCompleted returns early, so the
            // handler is dropped.
            if (IsCancelled)
            {
                _logger.Warn("Cancelled");
                return;
            }

            if (Result == null)
            {
                _completedEventListeners.Add(value);
            }
            else if (!CancellationToken.IsCancellationRequested)
            {
                value(Result);
            }
        }

        remove
        {
            // Both lists are emptied after either transition, so removing a handler then has
            // nothing to do.
            if (IsCompleted || IsCancelled) return;

            _completedEventListeners.Remove(value);
        }
    }

    public event Action Cancelled
    {
        add
        {
            // A completed promise never cancels, because OnCancelledPrivate returns early, so the
            // handler is dropped.
            if (IsCompleted)
            {
                _logger.Warn("Completed");
                return;
            }

            if (IsCancelled)
            {
                value();
            }
            else
            {
                _cancelledEventListeners.Add(value);
            }
        }

        remove
        {
            if (IsCompleted || IsCancelled) return;
            _cancelledEventListeners.Remove(value);
        }
    }

    /// <summary>
    /// Non-blocking check used by PromiseAwaiter: it returns false with a default result while the
    /// promise is pending.
    /// </summary>
    internal bool TryGetResult(out TResult result)
    {
        var isCompleted = IsCompleted;
        result = isCompleted ? Result : default;
        return isCompleted;
    }
        
    private void OnCancelledPrivate()
    {
        // The thread check only logs, so cancellation still goes ahead from a foreign thread.
        VerifyTheSameThread();

        if (IsCompleted || IsCancelled) return;

        IsCancelled = true;
            
        // Cleanup comes before the listeners run, so the registration, and any subclass resources
        // such as a timer, are released even if a listener throws.
        Cleanup();

        if (_cancelledEventListeners.Count > 0)
        {
            foreach (var listener in _cancelledEventListeners.ToArray())
            {
                listener.Raise();
            }
        }
        // Capacity 0 drops the backing arrays as well, so the finished promise stops holding
        // handlers and the objects they capture.
        ClearEventListeners();
        OnCancelled();
    }
    protected virtual void OnCancelled()
    {
    }
        
    private void ClearEventListeners()
    {
        _completedEventListeners.Clear();
        _completedEventListeners.Capacity = 0;
        _cancelledEventListeners.Clear();
        _cancelledEventListeners.Capacity = 0;
    }

    /// <summary>
    /// Order matters here. A null result throws, a thread mismatch only logs, and a cancelled
    /// promise returns silently. A second completion throws with both results in the message, and
    /// only then are the result stored, cleanup run and listeners called.
    /// </summary>
    public void RaiseCompleted(TResult result)
    {
        if (result == null)
        {
            throw new ArgumentNullException("result");
        }
        VerifyTheSameThread();
        
        if (IsCancelled) return;
        VerifyIsNotCompletedYet(result);

        Result = result;
        Cleanup();

        if (_completedEventListeners.Count > 0)
        {
            foreach (var listener in _completedEventListeners.ToArray())
            {
                listener(result);
            }
        }
        ClearEventListeners();
    }
        
    [DebuggerStepThrough]
    private void VerifyTheSameThread()
    {
        var currentThreadId = Environment.CurrentManagedThreadId;

        if (_ownThreadId == currentThreadId) return;
            
        // The error is logged with the stack trace rather than thrown, so callers on the wrong
        // thread keep running.
        var message = $"Promise cannot be completed from a different thread. OwnerId: #{_ownThreadId}, CurrentId: {currentThreadId}";
        var exeption = new InvalidOperationException(message);
        _logger.Info($"Resolved in: {Environment.StackTrace}");
        _logger.Error(exeption, message);
    }
        
    [DebuggerStepThrough]
    private void VerifyIsNotCompletedYet(TResult result)
    {
        if (Result != null)
        {
            throw new InvalidOperationException(
                $"Promise cannot be completed twice. \n" +
                $"Action type: {GetType()}\n" +
                $"Previous result: {Result}\n" +
                $"NewResult: {result}");
        }
    }
        
    /// <summary>
    /// Overrides must call base so the token registration is disposed. The two transition paths
    /// reach this at most once, because both are guarded.
    /// </summary>
    protected virtual void Cleanup()
    {
        if (_cancellationTokenRegistration != default)
        {
            _cancellationTokenRegistration.Dispose();
            // Resetting to default makes any later call skip disposal.
            _cancellationTokenRegistration = default;
        }
    }
}
