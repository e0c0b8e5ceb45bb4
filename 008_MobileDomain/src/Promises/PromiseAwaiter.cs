/*
 * Adapts a promise to the await pattern. The awaiter either captures an already available result
 * at construction or subscribes to the promise's Completed and Cancelled events, records the
 * outcome, and then runs the queued continuations. GetResult throws PromiseCancelledException for
 * a cancelled promise and otherwise returns the stored result.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Mobile.Domain.Promises;

public class PromiseAwaiter<T> : INotifyCompletion where T : PromiseResult
{
    private readonly LinkedList<Action> _continuations = new();

    private bool _isCancelled;
    private T _result;

    public PromiseAwaiter(IPromise<T> promise)
    {
        // Only a concrete Promise<T> offers TryGetResult. If such a promise is already cancelled,
        // the check fails, and adding to Cancelled then calls OnPromiseCancelled at once, so
        // IsCompleted is true before the constructor returns.
        if (promise is Promise<T> concreteP && concreteP.TryGetResult(out _result))
        {
            IsCompleted = true;
        }
        else
        {
            promise.Completed += OnPromiseCompleted;
            promise.Cancelled += OnPromiseCancelled;
        }
    }

    public bool IsCompleted { get; private set; }

    public void OnCompleted(Action continuation)
    {
        bool runNow;
        // Checking IsCompleted and queuing happen under the same lock as the flush in
        // NotifyCompleted, so a continuation is either queued before the flush or run directly,
        // never lost.
        lock (_continuations)
        {
            runNow = IsCompleted;
            if (!runNow)
            {
                _continuations.AddLast(continuation);
            }
        }
        if (runNow)
        {
            continuation();
        }
    }
    
    private void OnPromiseCancelled()
    {
        _isCancelled = true;
        NotifyCompleted();
    }

    private void OnPromiseCompleted(T obj)
    {
        _result = obj;
        NotifyCompleted();
    }

    private void NotifyCompleted()
    {
        Action[] actions;
        // The snapshot is taken under the lock and run outside it, so a continuation that calls
        // OnCompleted again cannot deadlock or change the list being iterated.
        lock (_continuations)
        {
            IsCompleted = true;
            actions = new Action[_continuations.Count];
            _continuations.CopyTo(actions, 0);
            _continuations.Clear();
        }
        foreach (var action in actions)
        {
            action();
        }
    }
        
    public T GetResult()
    {
        if (_isCancelled)
        {
            throw new PromiseCancelledException();
        }
        
        // Reached when GetResult is called before either event has fired.
        if (_result == null)
        {
            throw new InvalidOperationException("Can not synchronously obtain result of uncompleted promise");
        }
        
        return _result;
    }
}
