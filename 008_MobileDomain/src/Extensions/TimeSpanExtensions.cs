/*
 * Formats a latency as total milliseconds followed by " ms", or "N/A" when it is null, and defines
 * a serializable start and end pair of time spans.
 */
namespace Mobile.Domain.Extensions
{
    public static class TimeSpanExtensions
    {
        public static string ToLatencyString(this TimeSpan latency)
        {
            // Uses the full fractional millisecond count; for example, 1.5 ms gives "1.5 ms",
            // written in the current culture.
            return latency.TotalMilliseconds + " ms";
        }

        public static string ToLatencyString(this TimeSpan? latency)
        {
            if (latency == null)
                return "N/A";

            return latency.Value.ToLatencyString();
        }
    }

    [Serializable]
    public struct TimeSpanInterval
    {
        /// <summary>
        /// Chaining to this() zero-fills the struct first; without it, older C# versions reject
        /// assigning auto-properties in a struct constructor.
        /// </summary>
        public TimeSpanInterval(TimeSpan start, TimeSpan end)
            : this()
        {
            Start = start;
            End = end;
        }

        public TimeSpan Start { get; set; }
        public TimeSpan End { get; set; }
    }
}
