/*
 * Promise that creates and starts a main-thread timer at construction and sends its ticks to the
 * derived OnTimeout. Cleanup runs when the promise completes or is cancelled; it unhooks and
 * disposes the timer before the base releases the token registration, so no tick arrives after the
 * promise has finished.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using Core.Tools.Timers;
using Core.Tools.Timers.PowerConsumingTimer;

namespace Mobile.Domain.Promises;

public abstract class PromiseWithTimeoutBase<TResult> : Promise<TResult> where TResult : PromiseResult
{
    private readonly IPowerConsumingMainThreadTimer _timer;

    /// <summary>
    /// Holds only 0 or 1; RaiseCompleteWithSynchronization flips it exactly once.
    /// </summary>
    private int _hasBeenCompletedTimes;

    protected abstract void OnTimeout();

    protected PromiseWithTimeoutBase(IPowerConsumingMainThreadTimerFactory timerFactory, TimeSpan timeoutInterval)
        : this(timerFactory, timeoutInterval, CancellationToken.None)
    {
    }

    protected PromiseWithTimeoutBase(IPowerConsumingMainThreadTimerFactory timerFactory, TimeSpan timeoutInterval, CancellationToken cancellationToken)
        : base(cancellationToken)
    {
        _timer = timerFactory.Create(ScheduleMode.AfterEvent);
        _timer.Interval = timeoutInterval;
        _timer.Tick += OnTimeout;
        _timer.Start();
    }
        
    protected void RaiseCompleteWithSynchronization(TResult promiseResult)
    {
        // CompareExchange turns 0 into 1 only once, so when a timeout and a real reply both try to
        // complete, the first call wins. Later calls are skipped instead of hitting the
        // double-completion exception.
        if (Interlocked.CompareExchange(ref _hasBeenCompletedTimes, 1, 0) == 0)
        {
            RaiseCompleted(promiseResult);
        }
    }
        
    protected override void Cleanup()
    {
        _timer.Tick -= OnTimeout;
        _timer.Dispose();
        base.Cleanup();
    }
}
