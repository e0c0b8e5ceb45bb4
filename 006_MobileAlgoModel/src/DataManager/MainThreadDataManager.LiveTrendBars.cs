using System;
using Core.Tools.Extensions;
using Core.Tools.Performance;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.TrendBars;

namespace Mobile.AlgoModel.DataManager
{
    public partial class MainThreadDataManager
    {
        /// <summary>
        /// A live tick updates the bar at its open time or inserts a new flat bar in time order;
        /// SingleItemChanged carries the index touched, then LiveTrendBarReceived follows.
        /// </summary>
        private void AddLiveTrendBarBidAsk(in DateTimeKey dateTime, double bid, bool isRealBid, double ask, bool isRealAsk)
        {
            using (SystemTrace.Measure())
            {
                ThreadAssert.IsMain();

                var args = InsertOrUpdateBidAskTick(dateTime, bid, isRealBid, ask, isRealAsk, InsertBidAskTick);
                SingleItemChanged.Raise(args);
                LiveTrendBarReceived.Raise(this);
            }
        }

        /// <summary>
        /// A live bar updates the bar at its open time (when its tick volume grew) or is inserted
        /// in time order; SingleItemChanged carries the index touched, then LiveTrendBarReceived
        /// follows.
        /// </summary>
        private void AddLiveTrendBarOhlc(in DateTimeKey dateTime, double open, double high, double low, double close, long tickVolume)
        {
            using (SystemTrace.Measure())
            {
                ThreadAssert.IsMain();

                var args = InsertOrUpdateTrendBar(dateTime, open, high, low, close, tickVolume, InsertTrendBar);
                SingleItemChanged.Raise(args);
                LiveTrendBarReceived.Raise(this);
            }
        }
    }
}
