/*
 * Holds the bid and ask pixel paths from GetRealPoints; the two arrays may differ in length.
 */
using Core.Tools.Chart;

namespace Mobile.Views.TrendBars
{
    public struct RealPoints
    {
        public RealPoints(PointF[] bids, PointF[] asks)
        {
            Bids = bids;
            Asks = asks;
        }

        public PointF[] Bids { get; }

        public PointF[] Asks { get; }
    }
}
