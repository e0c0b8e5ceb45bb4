/*
 * Base class for a one-shot delayed action on a main-thread timer. CreateAndStartTimer replaces
 * any current timer with a new one set to the interval in seconds. Its first tick stops it and
 * calls the derived OnTimerTick. Restarting before the tick cancels the earlier wait.
 */
using System;
using Core.Tools.Timers;
using Core.Tools.Timers.ActiveStateMainThreadTimer;

namespace Mobile.Infrastructure.Server.Statistic
{
    public abstract class TimeLimitedServerCommunicatorTimer : IDisposable
    {
        #region Fields

        private readonly int _minimumIntervalBetweenReqInSeconds;
        private readonly IActiveStateMainThreadTimerFactory _timerFactory;

        private IActiveStateMainThreadTimer _mainThreadTimer;

        #endregion

        protected TimeLimitedServerCommunicatorTimer(int minimumIntervalBetweenReqInSeconds, IActiveStateMainThreadTimerFactory timerFactory)
        {
            _minimumIntervalBetweenReqInSeconds = minimumIntervalBetweenReqInSeconds;
            _timerFactory = timerFactory;
        }

        protected void CreateAndStartTimer()
        {
            // The old timer is unsubscribed and disposed first, so only one pending tick can
            // exist.
            ReleaseTimerIfNeeded();

            var timer = _timerFactory.Create(ScheduleMode.WheUINotIdle);
            timer.Interval = TimeSpan.FromSeconds(_minimumIntervalBetweenReqInSeconds);
            timer.Tick += OnTick;

            timer.Start();
            _mainThreadTimer = timer;
        }

        private void OnTick()
        {
            // Stopping before the callback makes the timer fire once per start; the next request
            // must start it again.
            _mainThreadTimer?.Stop();
            OnTimerTick();
        }

        protected abstract void OnTimerTick();

        private void ReleaseTimerIfNeeded()
        {
            if (_mainThreadTimer == null)
                return;

            _mainThreadTimer.Tick -= OnTick;
            _mainThreadTimer.Dispose();
            _mainThreadTimer = null;
        }

        /// <summary>
        /// Only the timer is released here.
        /// </summary>
        public virtual void Dispose()
        {
            ReleaseTimerIfNeeded();
        }
    }
}
