/*
 * Buffers log events from any thread and renders them one at a time, under a single lock, into a
 * bounded in-memory tail and into every registered target. Routine events are queued and drained
 * by at most one scheduled thread-pool task at a time, and Flush drains on the calling thread.
 * Crash events are handled on the logging thread: the queue is drained up to the crash, the crash
 * is rendered, and it goes to the critical events reporter with a snapshot of the tail. Failures
 * go to the fallback reporter unless it asks for a rethrow.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Core.Tools.Extensions;
using Core.Tools.Tasks;
using Mobile.Domain.Instrumentation.Log;

namespace Mobile.Infrastructure.Instrumentation.Log
{
    public class LogService : ILogService
    {
        private readonly ICriticalEventsReporter _criticalEventsReporter;
        /// <summary>
        /// Filled by any thread without locking; drained only while holding
        /// _pendingEventsProcessingLock.
        /// </summary>
        private readonly ConcurrentQueue<ILogEvent> _pendingEvents = new ConcurrentQueue<ILogEvent>();
        /// <summary>
        /// Guards _targets and serializes rendering: every Render call is made inside this lock.
        /// </summary>
        private readonly object _pendingEventsProcessingLock = new object();
        private readonly Stopwatch _stopwatch = new Stopwatch();
        private readonly List<ILogEventsTarget> _targets = new List<ILogEventsTarget>();

        /// <summary>
        /// Rendered recent events, capped by ProcessEvent and read as snapshots by GetLogs and
        /// ReportCriticalEvent.
        /// </summary>
        private readonly ConcurrentQueue<RenderedLogEvent> _lastEvents;
        private readonly ILogExceptionsFallbackReporter _logExceptionsFallbackReporter;
        private readonly int _maxEventsInMemory;
        private readonly INotThreadSafeLogEventRenderer _notThreadSafeLogEventRenderer;
        private readonly ITaskFactory _taskFactory;
        private readonly ITaskSchedulersProvider _taskSchedulersProvider;
        private LogLevel _logLevel;
        /// <summary>
        /// 1 while a drain task is scheduled or running, 0 otherwise; set by compare-exchange and
        /// cleared when a drain finishes.
        /// </summary>
        private volatile int _processingScheduled;

        public LogService(int maxEventsInMemory, LogLevel defaultLogLevel,
            INotThreadSafeLogEventRenderer notThreadSafeLogEventRenderer,
            ITaskFactory taskFactory,
            ITaskSchedulersProvider taskSchedulersProvider, ILogExceptionsFallbackReporter logExceptionsFallbackReporter,
            ICriticalEventsReporter criticalEventsReporter)
        {
            _maxEventsInMemory = maxEventsInMemory;
            _notThreadSafeLogEventRenderer = notThreadSafeLogEventRenderer;
            _taskFactory = taskFactory;
            _taskSchedulersProvider = taskSchedulersProvider;
            _logExceptionsFallbackReporter = logExceptionsFallbackReporter;
            _criticalEventsReporter = criticalEventsReporter;
            _logLevel = defaultLogLevel;
            _lastEvents = new ConcurrentQueue<RenderedLogEvent>();
        }

        public void AddEvent(ILogEvent logEvent, bool isCrash)
        {
            // Events below the current level are dropped before queuing, so they never reach the
            // tail, the targets or critical reporting.
            if (logEvent.Level < LogLevel)
                return;

            _pendingEvents.Enqueue(logEvent);

            switch (_criticalEventsReporter.GetEventType(logEvent))
            {
                case LogEventType.Crash:
                {
                    // Crash: earlier pending events are rendered first, so the tail sent with the
                    // report includes them.
                    ReportCriticalEvent(logEvent, true, isCrash);
                    return;
                }
                case LogEventType.CrashLikeOutOfMemory:
                {
                    // Out-of-memory: only this event is rendered. It stays in the pending queue
                    // and no drain is scheduled here, so targets see it only on a later drain or
                    // Flush.
                    ReportCriticalEvent(logEvent, false, isCrash);
                    return;
                }
                default:
                {
                    ScheduleEventProcessingIfNeeded();
                    return;
                }
            }
        }

        public void AddTarget(ILogEventsTarget logEventsTarget)
        {
            lock (_pendingEventsProcessingLock)
            {
                _targets.Add(logEventsTarget);
            }
        }

        public T? FindTarget<T>() where T : class, ILogEventsTarget
        {
            lock (_pendingEventsProcessingLock)
            {
                return _targets.OfType<T>().FirstOrDefault();
            }
        }

        /// <summary>
        /// Drains synchronously on the caller's thread and waits for the lock if a background drain
        /// is running.
        /// </summary>
        public void Flush()
        {
            ProcessPendingEvents();
        }

        public string GetLogs()
        {
            return _criticalEventsReporter.GetFormattedLogs(_lastEvents.ToArray());
        }

        public LogLevel LogLevel
        {
            get => _logLevel;
            set
            {
                if (_logLevel == value)
                    return;
                _logLevel = value;
                LogLevelChanged.Raise();
            }
        }

        public event Action LogLevelChanged;

        public TimeSpan GetTimeSpentOnProcessingLogMessages()
        {
            return _stopwatch.Elapsed;
        }

        /// <summary>
        /// With formatAllPendingMessages set, the queue is drained up to and including logEvent,
        /// and the event is then rendered once more for the report itself.
        /// </summary>
        private void ReportCriticalEvent(ILogEvent logEvent, bool formatAllPendingMessages, bool isCrash = false)
        {
            try
            {
                RenderedLogEvent[] logTail;
                RenderedLogEvent crashEvent;
                lock (_pendingEventsProcessingLock)
                {
                    if (formatAllPendingMessages)
                    {
                        ProcessPendingEvents(logEvent);
                    }

                    crashEvent = _notThreadSafeLogEventRenderer.Render(logEvent);
                    logTail = _lastEvents.ToArray();
                }

                // Called after the lock is released, so other threads can drain while the report
                // is sent.
                _criticalEventsReporter.ReportCriticalEvent(crashEvent, logTail, isCrash);
            }
            catch (Exception exception)
            {
                if (_logExceptionsFallbackReporter.MustBeRethrownImmediately(exception))
                    throw;

                _logExceptionsFallbackReporter.Report(exception);
            }
        }

        private void ProcessEvent(ILogEvent logEvent)
        {
            try
            {
                var renderedEvent = _notThreadSafeLogEventRenderer.Render(logEvent);
                // Drops the oldest entry before adding. With a cap of 3 and 3 stored, the count
                // stays 3; a cap of 0 still keeps the newest event.
                if (_lastEvents.Count >= _maxEventsInMemory)
                {
                    RenderedLogEvent _;
                    _lastEvents.TryDequeue(out _);
                }

                _lastEvents.Enqueue(renderedEvent);

                foreach (var target in _targets)
                {
                    target.OnLogEvent(renderedEvent);
                }
            }
            catch (Exception exception)
            {
                if (_logExceptionsFallbackReporter.MustBeRethrownImmediately(exception))
                    throw;

                _logExceptionsFallbackReporter.Report(exception);
            }
        }

        private void ScheduleEventProcessingIfNeeded()
        {
            // Only the caller that moves the flag from 0 to 1 schedules a task; the others rely on
            // that task to pick up their events.
            if (Interlocked.CompareExchange(ref _processingScheduled, 1, 0) == 1)
                return;

            // ReSharper disable once AssignmentIsFullyDiscarded
            _ = _taskFactory.StartNew(() => ProcessPendingEvents(), _taskSchedulersProvider.ThreadPool);
        }

        private void ProcessPendingEvents(ILogEvent? untilEvent = null)
        {
            try
            {
                _stopwatch.Start();

                lock (_pendingEventsProcessingLock)
                {
                    while (_pendingEvents.TryDequeue(out var logEvent))
                    {
                        ProcessEvent(logEvent);
                        // untilEvent is compared through ILogEvent, so this is reference equality,
                        // not the record's value equality, and the loop stops at exactly the
                        // queued instance.
                        if (logEvent == untilEvent)
                            break;
                    }
                }
            }
            finally
            {
                _stopwatch.Stop();
                // Cleared even if a drain throws, so later events can schedule a new one.
                _processingScheduled = 0;
            }

            // An event queued after the loop's last dequeue, while the flag was still 1, would
            // otherwise wait for the next log call; this recheck picks it up.
            if (_pendingEvents.Count > 0)
                ScheduleEventProcessingIfNeeded();
        }
    }
}
