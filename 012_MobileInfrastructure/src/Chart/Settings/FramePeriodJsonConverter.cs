/*
 * Converts chart frame periods to and from short text codes. ToJson chooses the code by the
 * period's runtime type. FromJson reverses it by trying, in order: an exact time frame name, the
 * Heikin-Ashi prefix followed by a time frame name, then the Renko, range and tick prefixes each
 * followed by a positive number. Both directions share one name table and its inverted copy, so a
 * name added to the table works in both directions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.TickCharts;
using Mobile.Domain.TrendBars;

namespace Mobile.Infrastructure.Chart.Settings
{
    /// <summary>
    /// Writes a period as text: a time frame as "m1".."m45", "H1".."H12", "D1".."D3", "W1", "MN1" (a new chart's default
    /// is "H1"), Heikin-Ashi as "HA" and the time frame, ticks as "T" and the tick count, Renko as "RE" and range as "RA"
    /// and the height in pips. Unknown or empty text gives the default, one hour.
    /// </summary>
    [Export(typeof(IFramePeriodJsonConverter))]
    public class FramePeriodJsonConverter : IFramePeriodJsonConverter
    {
        private const string HeikinAshiPrefix = "HA";
        private const string RenkoPrefix = "RE";
        private const string RangePrefix = "RA";
        private const string TickPrefix = "T";

        /// <summary>
        /// The same shared instance is returned for every empty or unreadable code.
        /// </summary>
        private static readonly ChartFramePeriod DefaultPeriod = new StandardTimeFramePeriod(TimeFrame.Hour);

        private static readonly Dictionary<TimeFrame, string> TimeFrameNames = new()
        {
            [TimeFrame.Minute] = "m1", [TimeFrame.Minute2] = "m2", [TimeFrame.Minute3] = "m3", [TimeFrame.Minute4] = "m4",
            [TimeFrame.Minute5] = "m5", [TimeFrame.Minute6] = "m6", [TimeFrame.Minute7] = "m7", [TimeFrame.Minute8] = "m8",
            [TimeFrame.Minute9] = "m9", [TimeFrame.Minute10] = "m10", [TimeFrame.Minute15] = "m15", [TimeFrame.Minute20] = "m20",
            [TimeFrame.Minute30] = "m30", [TimeFrame.Minute45] = "m45",
            [TimeFrame.Hour] = "H1", [TimeFrame.Hour2] = "H2", [TimeFrame.Hour3] = "H3", [TimeFrame.Hour4] = "H4",
            [TimeFrame.Hour6] = "H6", [TimeFrame.Hour8] = "H8", [TimeFrame.Hour12] = "H12",
            [TimeFrame.Daily] = "D1", [TimeFrame.Day2] = "D2", [TimeFrame.Day3] = "D3",
            [TimeFrame.Weekly] = "W1", [TimeFrame.Monthly] = "MN1"
        };

        /// <summary>
        /// The inverse of the name table, with ordinal, case-sensitive keys. So "m1" is found as
        /// one minute while "M1" is not found. ToDictionary throws on a name that appears twice, so
        /// the names in the table must stay unique.
        /// </summary>
        private static readonly Dictionary<string, TimeFrame> TimeFramesByName =
            TimeFrameNames.ToDictionary(pair => pair.Value, pair => pair.Key, StringComparer.Ordinal);

        public ChartFramePeriod FromJson(string jsonValue)
        {
            if (string.IsNullOrEmpty(jsonValue))
            {
                return DefaultPeriod;
            }

            // Time frame names come first: "MN1" is a month, not a prefix.
            if (TimeFramesByName.TryGetValue(jsonValue, out var timeFrame))
            {
                return new StandardTimeFramePeriod(timeFrame);
            }

            // Only the text after the two-letter prefix is looked up. "HAm15" gives a
            // fifteen-minute Heikin-Ashi period. "HA" alone, or "HAx", falls through to the other
            // prefixes and ends at the default.
            if (jsonValue.StartsWith(HeikinAshiPrefix, StringComparison.Ordinal) &&
                TimeFramesByName.TryGetValue(jsonValue[HeikinAshiPrefix.Length..], out var heikinAshiTimeFrame))
            {
                return new HeikinAshiTimeFramePeriod(heikinAshiTimeFrame);
            }

            if (TryReadNumber(jsonValue, RenkoPrefix, out var renko))
            {
                return new RenkoFramePeriod(renko);
            }

            if (TryReadNumber(jsonValue, RangePrefix, out var range))
            {
                return new RangeFramePeriod(range);
            }

            // Tick counts must also be values defined in TickBarVolume. A well-formed code whose
            // count the enum lacks still gives the default.
            if (TryReadNumber(jsonValue, TickPrefix, out var ticks) && Enum.IsDefined(typeof(TickBarVolume), ticks))
            {
                return new TickFramePeriod((TickBarVolume)ticks);
            }

            return DefaultPeriod;
        }

        public string ToJson(ChartFramePeriod chartFramePeriod)
        {
            // A period type with no arm here throws ArgumentOutOfRangeException. A time frame
            // missing from the name table makes the dictionary indexer throw KeyNotFoundException.
            return chartFramePeriod switch
            {
                StandardTimeFramePeriod standard => TimeFrameNames[standard.Value],
                HeikinAshiTimeFramePeriod heikinAshi => HeikinAshiPrefix + TimeFrameNames[heikinAshi.Value],
                TickFramePeriod tick => TickPrefix + (int)tick.Value,
                RenkoFramePeriod renko => RenkoPrefix + renko.Value,
                RangeFramePeriod range => RangePrefix + range.Value,
                _ => throw new ArgumentOutOfRangeException(nameof(chartFramePeriod), chartFramePeriod, null)
            };
        }

        private static bool TryReadNumber(string jsonValue, string prefix, out int value)
        {
            // The out value must be assigned first, because when StartsWith fails TryParse never
            // runs. A number of zero or below makes the result false, so "RE0" and "RE-3" are
            // rejected.
            value = 0;
            return jsonValue.StartsWith(prefix, StringComparison.Ordinal)
                   && int.TryParse(jsonValue.AsSpan(prefix.Length), out value) && value > 0;
        }
    }
}
