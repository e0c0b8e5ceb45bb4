using System;

namespace Mobile.ViewModels.Chart.Animations
{
    /// <summary>
    /// Moves a value from a start to an end over a duration, fast at first and slowing down to stop
    /// exactly at the end (quadratic ease-out). Before Start it reports 0.
    /// </summary>
    public class SlowStopAnimation
    {
        private double _from;
        private double _to;
        private DateTime _startTime;
        private TimeSpan _duration;

        public void Start(double from, double to, TimeSpan duration)
        {
            _from = from;
            _to = to;
            _duration = duration;
            _startTime = DateTime.UtcNow;
        }

        /// <summary>
        /// The value for the current time. For example, halfway through the duration a move from 0
        /// to 100 is at 75; at or after the end it is exactly 100.
        /// </summary>
        public double GetCurrentValue()
        {
            if (_duration <= TimeSpan.Zero)
            {
                return _to;
            }

            var progress = (DateTime.UtcNow - _startTime).TotalMilliseconds / _duration.TotalMilliseconds;
            progress = Math.Clamp(progress, 0d, 1d);

            var eased = 1d - (1d - progress) * (1d - progress);
            return _from + (_to - _from) * eased;
        }
    }
}
