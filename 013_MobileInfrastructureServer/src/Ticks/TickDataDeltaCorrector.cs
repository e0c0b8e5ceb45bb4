using System;
using System.Collections.Generic;
using Core.Container;
using Core.Protobuf.Server.Common;
using Core.Tools.Time;

namespace Mobile.Infrastructure.Server.Ticks
{
    [Export(InstanceKind.SingleInstance, typeof(ITickDataDeltaCorrector))]
    public class TickDataDeltaCorrector : ITickDataDeltaCorrector
    {
        /// <summary>
        /// Single pass over the items, each rewritten in place to a running sum. For example,
        /// timestamp deltas T, 5, 7 become T, T+5, T+12, and tick deltas 100, -2, 3 become 100, 98,
        /// 101.
        /// </summary>
        public void Correct(IEnumerable<ITickDataInServerFormat> protoTickDatas)
        {
            long prevTimestamp = 0;
            long prevTick = 0;

            DateTime firstDayOfMillennium = new DateTime(2000, 1, 1);

            foreach (ITickDataInServerFormat item in protoTickDatas)
            {
                // NOTE: Check is taken from UI and is critically important for correct work!!!
                if (item.Timestamp > 0 && item.Timestamp.GetDateTimeFromMilliseconds() > firstDayOfMillennium)
                {
                    // NOTE: Delta and not absolute value received from quote server, so  we assume that t0 = 0, 
                    // but some quote sources may reset it for example at °Ö° 2000. So we should rewrite t0 in that case.
                    prevTimestamp = 0;
                    prevTick = 0;
                }

                // checked makes an overflow throw OverflowException instead of wrapping. Items
                // before the failing one are already rewritten.
                long newTimestamp = checked(prevTimestamp + item.Timestamp);
                long newTick = checked(prevTick + item.Tick);

                item.Timestamp = newTimestamp;
                item.Tick = newTick;

                prevTimestamp = newTimestamp;
                prevTick = newTick;
            }
        }
    }
}
