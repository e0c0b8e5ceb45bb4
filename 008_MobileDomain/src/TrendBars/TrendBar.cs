/*
 * Holds one price bar: its open time as a DateTimeKey, the open, high, low and close prices, and a
 * tick volume, all fixed at construction. The last-update time stays settable. The factory
 * converts a DateTime into the key and also offers a flat-bar overload.
 */
using System.Diagnostics;
using Mobile.Domain.Extensions;

namespace Mobile.Domain.TrendBars
{
	/// <summary>
	/// The debugger shows a bar through FormatForDebug, one comma-joined line of key, last update,
	/// prices and volume.
	/// </summary>
	[DebuggerDisplay("{" + nameof(FormatForDebug) + "()}")]
    public class TrendBar
    {
        public TrendBar(in DateTimeKey openDateTime, double open, double high, double low, double close, long tickVolume)
        {
            OpenDateTime = openDateTime;
            Open = open;
            High = high;
            Low = low;
            Close = close;
            TickVolume = tickVolume;
        }

        public DateTimeKey OpenDateTime { get; }

        public double Open { get; }

        public double High { get; }

        public double Low { get; }

        public double Close { get; }

        public long TickVolume { get; }

        public DateTime? UtcLastUpdate { get; set; }

        public string FormatForDebug()
        {
            return $"{OpenDateTime}, {UtcLastUpdate}, {Open}, {High}, {Low}, {Close}, {TickVolume}";
        }
    }

    public static class TrendBarFactory
    {
        public static TrendBar Create(DateTime openDateTime, double open, double high, double low, double close, long tickVolume)
        {
            var key = openDateTime.ToDateTimeWithZeroOffset();

            return new TrendBar(in key, open, high, low, close, tickVolume);
        }

        public static TrendBar Create(DateTime openDateTime, double openHighLowClose, int tickVolume)
        {
            // Builds a flat bar: the single price fills open, high, low and close, and the int
            // volume widens to long.
            return Create(openDateTime, openHighLowClose, openHighLowClose, openHighLowClose, openHighLowClose, tickVolume);
        }
    }
}
