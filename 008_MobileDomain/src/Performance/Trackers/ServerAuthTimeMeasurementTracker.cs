/*
 * Everything sits behind one lock. A single stopwatch, restarted by MarkAuthStarted, gives every
 * mark its offset, and whether that stopwatch is running decides whether a mark is accepted. The
 * ready event is raised outside the lock in two cases: when the third measurement lands, and when
 * Reset discards a complete set. Handler code therefore never runs while the lock is held.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Core.Container;
using Core.Tools.Extensions;

namespace Mobile.Domain.Performance.Trackers
{
    /// <summary>
    /// Measures the trading-server authorization in milliseconds from MarkAuthStarted: until the auth
    /// request was sent, until the server accepted it and until the first spot quote arrived. Marks
    /// before MarkAuthStarted, and repeated marks, are ignored. Once all three are measured the
    /// tracker reports itself ready; Reset starts over for the next connection.
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(IServerAuthTimeMeasurementTracker))]
    public sealed class ServerAuthTimeMeasurementTracker : IServerAuthTimeMeasurementTracker
    {
        public const string AuthorizedProviderType = "cserver_authorized";

        private readonly object _sync = new object();
        private readonly Stopwatch _stopwatch = new Stopwatch();
        /// <summary>
        /// Wall-clock start, used only for reporting. The millisecond figures come from the
        /// stopwatch, which system clock changes do not affect.
        /// </summary>
        private DateTime? _utcAuthStarted;
        /// <summary>
        /// Each of these stays null until marked; Mark writes it through a ref.
        /// </summary>
        private long? _authRequestSentMs;
        private long? _authenticatedMs;
        private long? _firstQuoteMs;

        public event Action AllMeasurementsReadyChanged;

        public string ProviderType => AuthorizedProviderType;

        public void MarkAuthStarted()
        {
            lock (_sync)
            {
                // A fresh start drops any earlier set. No ready-changed event is raised here, even
                // if a complete set is discarded.
                ClearMeasurements();
                _utcAuthStarted = DateTime.UtcNow;
                // Restart zeroes the stopwatch and starts it, which also re-opens marking after a
                // completed set stopped it.
                _stopwatch.Restart();
            }
        }

        public void MarkAuthRequestSent() => Mark(ref _authRequestSentMs);

        public void MarkAuthenticated() => Mark(ref _authenticatedMs);

        public void MarkQuoteReceived() => Mark(ref _firstQuoteMs);

        public void Reset()
        {
            bool wasReady;
            lock (_sync)
            {
                // Read under the lock, so the event below reflects exactly the state that was
                // cleared.
                wasReady = AreAllMeasurementsReady;
                ClearMeasurements();
                _utcAuthStarted = null;
                // The stopwatch stays stopped afterwards, so every mark is ignored until
                // MarkAuthStarted runs again.
                _stopwatch.Reset();
            }

            if (wasReady)
            {
                // Signals the change from ready to not ready; nothing is raised if the set was
                // incomplete.
                AllMeasurementsReadyChanged.Raise();
            }
        }

        public IDictionary<string, object> ToDictionary()
        {
            lock (_sync)
            {
                var result = new Dictionary<string, object>();
                if (_utcAuthStarted.HasValue)
                {
                    result["auth_started_utc"] = _utcAuthStarted.Value.ToString("O");
                }

                AddIfMeasured(result, "auth_request_sent_ms", _authRequestSentMs);
                AddIfMeasured(result, "authenticated_ms", _authenticatedMs);
                AddIfMeasured(result, "first_quote_ms", _firstQuoteMs);
                return result;
            }
        }

        private bool AreAllMeasurementsReady => _authRequestSentMs.HasValue && _authenticatedMs.HasValue && _firstQuoteMs.HasValue;

        private void Mark(ref long? measurement)
        {
            bool becameReady;
            lock (_sync)
            {
                // A stopped stopwatch means no start, a Reset, or all three marks already taken.
                // An existing value keeps the first mark.
                if (!_stopwatch.IsRunning || measurement.HasValue)
                {
                    return;
                }

                // This is the offset from MarkAuthStarted: a request sent 120 ms after the start
                // stores 120.
                measurement = _stopwatch.ElapsedMilliseconds;
                becameReady = AreAllMeasurementsReady;
                if (becameReady)
                {
                    // Stopping the stopwatch freezes the set, so later marks are ignored until the
                    // next MarkAuthStarted.
                    _stopwatch.Stop();
                }
            }

            if (becameReady)
            {
                AllMeasurementsReadyChanged.Raise();
            }
        }

        private void ClearMeasurements()
        {
            _authRequestSentMs = null;
            _authenticatedMs = null;
            _firstQuoteMs = null;
        }

        private static void AddIfMeasured(IDictionary<string, object> result, string key, long? measurement)
        {
            if (measurement.HasValue)
            {
                result[key] = measurement.Value;
            }
        }
    }
}
