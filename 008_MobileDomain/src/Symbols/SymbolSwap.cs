/*
 * Immutable swap rates for long and short positions, plus two optional rollover days.
 */
using System;

namespace Mobile.Domain.Symbols
{
    public class SymbolSwap
    {
        /// <summary>
        /// The parameter order is long, then short; both days default to null when omitted.
        /// </summary>
        public SymbolSwap(decimal swapLong, decimal swapShort, DayOfWeek? swap3DaysRollover = null, DayOfWeek? rolloverCommission3Days = null)
        {
            ThreeDaysRollover = swap3DaysRollover;
            Short = swapShort;
            Long = swapLong;
            RolloverCommission3Days = rolloverCommission3Days;
        }

        public decimal Long { get; }
        public decimal Short { get; }
        public DayOfWeek? ThreeDaysRollover { get; }
        public DayOfWeek? RolloverCommission3Days { get; }
    }
}
