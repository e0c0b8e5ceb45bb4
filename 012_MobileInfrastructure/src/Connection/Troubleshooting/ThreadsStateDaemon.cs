/*
 * Watches whether the UI thread, main thread and thread pool are still running work. Once a
 * second, for each scheduler, it stamps TaskScheduledTime with the time since start and queues a
 * task on that scheduler that stamps TaskCompletedTime when it runs. A scheduler that stalls
 * leaves its completed time behind. ThreadsState exposes the same three objects the timer updates,
 * so readers see live values.
 */
using Core.Container;
using Core.Tools.Application.Instrumentation.Performance;
using Core.Tools.Extensions;
using Core.Tools.Tasks;
using Core.Tools.Timers.ActiveStateMainThreadTimer;

namespace Mobile.Infrastructure.Connection.Troubleshooting {
  public class ThreadListState: Mobile.Domain.Application.IServiceState {
    public string Name { get; } = "ThreadListState";
    public ThreadState[] States { get; set; }
  }

  /// <summary>
  /// Each resolution yields a new daemon with its own timer; ThreadsStateProvider holds one through
  /// Lazy.
  /// </summary>
  [Export (InstanceKind.SingleInstancePerDependency, typeof (ThreadsStateDaemon))]
  public class ThreadsStateDaemon: System.IDisposable {
    readonly ITaskFactory _taskFactory;
    readonly ITaskSchedulersProvider _taskSchedulersProvider;
    readonly IActiveStateMainThreadTimer _timer;

    ThreadState UIThreadState { get; } = new ThreadState ("UIThread");
    ThreadState MainThreadState { get; } = new ThreadState ("MainThread");
    ThreadState ThreadPoolState { get; } = new ThreadState ("ThreadPool");

    public ThreadsStateDaemon (IActiveStateMainThreadTimerFactory timerFactory, ITaskSchedulersProvider taskSchedulersProvider, ITaskFactory taskFactory) {
      _taskSchedulersProvider = taskSchedulersProvider;
      _taskFactory = taskFactory;
      ThreadsState = new[] { UIThreadState, MainThreadState, ThreadPoolState };
      _timer = timerFactory.CreateActiveStateMainThreadTimer (OnTick, 1.Second ());
    }

    public ThreadState[] ThreadsState { get; }

    static long GetMillisecondsPassedFromStart () => TimeFromStartService.Instance.GetMillisecondsPassedFromStart ();

    void OnTick () {
      SetLastWorkingTimes (UIThreadState, _taskSchedulersProvider.UIThread);
      SetLastWorkingTimes (MainThreadState, _taskSchedulersProvider.MainThread);
      SetLastWorkingTimes (ThreadPoolState, _taskSchedulersProvider.ThreadPool);
    }

    void SetLastWorkingTimes (ThreadState threadState, System.Threading.Tasks.TaskScheduler taskScheduler) {
      threadState.TaskScheduledTime = GetMillisecondsPassedFromStart ();
      // For example, scheduled 12000 and completed 9000 means the probes queued at 10000, 11000
      // and 12000 have not run yet, a stall of about three seconds.
      _taskFactory.StartNew (() => { threadState.TaskCompletedTime = GetMillisecondsPassedFromStart (); }, taskScheduler);
    }

    public void Dispose () {
      _timer.Dispose ();
    }
  }
}
