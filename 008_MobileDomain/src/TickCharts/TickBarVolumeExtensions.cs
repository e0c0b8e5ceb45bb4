/*
 * Turns TickBarVolume values into display text: a long form such as "15 ticks" and a short form
 * such as "t15". The two methods handle values without a case differently, so a new enum member
 * needs a case in both.
 */
using System;

namespace Mobile.Domain.TickCharts
{
    public static class TickBarVolumeExtensions
    {
        /// <summary>
        /// Maps each listed volume to its tick count in words. T1 gives the singular "1 tick", and
        /// T15 gives "15 ticks".
        /// </summary>
        public static string ToLongName(this TickBarVolume tickBarVolume)
        {
            // The listed sizes skip counts such as 11 to 14, 35 and 70. Only these 27 members have
            // text.
            switch (tickBarVolume)
            {
                case TickBarVolume.T1: return "1 tick";
                case TickBarVolume.T2: return "2 ticks";
                case TickBarVolume.T3: return "3 ticks";
                case TickBarVolume.T4: return "4 ticks";
                case TickBarVolume.T5: return "5 ticks";
                case TickBarVolume.T6: return "6 ticks";
                case TickBarVolume.T7: return "7 ticks";
                case TickBarVolume.T8: return "8 ticks";
                case TickBarVolume.T9: return "9 ticks";
                case TickBarVolume.T10: return "10 ticks";
                case TickBarVolume.T15: return "15 ticks";
                case TickBarVolume.T20: return "20 ticks";
                case TickBarVolume.T25: return "25 ticks";
                case TickBarVolume.T30: return "30 ticks";
                case TickBarVolume.T40: return "40 ticks";
                case TickBarVolume.T50: return "50 ticks";
                case TickBarVolume.T60: return "60 ticks";
                case TickBarVolume.T80: return "80 ticks";
                case TickBarVolume.T90: return "90 ticks";
                case TickBarVolume.T100: return "100 ticks";
                case TickBarVolume.T150: return "150 ticks";
                case TickBarVolume.T200: return "200 ticks";
                case TickBarVolume.T250: return "250 ticks";
                case TickBarVolume.T300: return "300 ticks";
                case TickBarVolume.T500: return "500 ticks";
                case TickBarVolume.T750: return "750 ticks";
                case TickBarVolume.T1000: return "1000 ticks";
                // Any value without a case, including a cast integer outside the enum, throws
                // ArgumentOutOfRangeException carrying that value.
                default:
                    throw new ArgumentOutOfRangeException(nameof(tickBarVolume), tickBarVolume, null);
            }
        }
        /// <summary>
        /// Covers the same set of values as ToLongName and gives a lowercase t followed by the
        /// count; for example, T250 gives "t250".
        /// </summary>
        public static string ToShortName(this TickBarVolume tickBarVolume)
        {
            switch (tickBarVolume)
            {
                case TickBarVolume.T1: return "t1";
                case TickBarVolume.T2: return "t2";
                case TickBarVolume.T3: return "t3";
                case TickBarVolume.T4: return "t4";
                case TickBarVolume.T5: return "t5";
                case TickBarVolume.T6: return "t6";
                case TickBarVolume.T7: return "t7";
                case TickBarVolume.T8: return "t8";
                case TickBarVolume.T9: return "t9";
                case TickBarVolume.T10: return "t10";
                case TickBarVolume.T15: return "t15";
                case TickBarVolume.T20: return "t20";
                case TickBarVolume.T25: return "t25";
                case TickBarVolume.T30: return "t30";
                case TickBarVolume.T40: return "t40";
                case TickBarVolume.T50: return "t50";
                case TickBarVolume.T60: return "t60";
                case TickBarVolume.T80: return "t80";
                case TickBarVolume.T90: return "t90";
                case TickBarVolume.T100: return "t100";
                case TickBarVolume.T150: return "t150";
                case TickBarVolume.T200: return "t200";
                case TickBarVolume.T250: return "t250";
                case TickBarVolume.T300: return "t300";
                case TickBarVolume.T500: return "t500";
                case TickBarVolume.T750: return "t750";
                case TickBarVolume.T1000: return "t1000";
            }
            // Reached only for values with no case. Unlike ToLongName, this returns an empty
            // string instead of throwing, so callers must cope with blank text.
            return string.Empty;
        }
    }
}
