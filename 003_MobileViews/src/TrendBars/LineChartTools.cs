/*
 * Turns data-manager series into arrays of canvas pixel points for the line-style drawers.
 * GetPoints maps the Close series over the visible range, widened to the nearest non-NaN record
 * beyond each end so the line runs into the screen edges. GetRealPoints builds separate bid and
 * ask paths from the Open and Ask series, keeping only records that are flagged real and are not
 * NaN, and it widens the range by up to 50 records on each side. Every index becomes x through
 * DateTimeTransformationCalculator and every price becomes y through YTransformation.
 */
using System;
using System.Collections.Generic;
using Core.Tools.Chart;
using Mobile.AlgoModel.DataManager;
using Mobile.Domain.DataSeries;
using Mobile.ViewModels.Chart;

namespace Mobile.Views.TrendBars
{
    public static class LineChartTools
    {
        /// <summary>
        /// Caps how far past its starting index each GetRealPoints range search may go while
        /// looking for a real ask and a real bid.
        /// </summary>
        private const int TriesToGetPointOutsideTheScreen = 50;

        public static PointF[] GetPoints(in Mobile.Views.TrendBars.DrawingArgs drawingArgs)
        {
            Mobile.AlgoModel.DataManager.IUIThreadReadOnlyDataManager dataManager = drawingArgs.UIThreadDataManager;
            // Returns an empty array for an empty Close series before either index search reads
            // from it.
            if (dataManager.Close.Count == 0)
            {
                return System.Array.Empty<Core.Tools.Chart.PointF>();
            }
            // The upper end is searched from Index + VisibleRecordCount + 1. Example: Index 100,
            // VisibleRecordCount 50 and 200 records start the search at 151. If Close[151] and
            // Close[99] are numbers, the indexes are 151 and 99, which gives 53 points.
            int realUpperIndex = Mobile.Views.TrendBars.LineChartTools.GetRealUpperIndex(dataManager.Close, checked(drawingArgs.ViewPort.XCoordinate.Index + drawingArgs.ViewPort.VisibleRecordCount), dataManager.Close.Count);
            int realLowerIndex = Mobile.Views.TrendBars.LineChartTools.GetRealLowerIndex(dataManager.Close, drawingArgs.ViewPort.XCoordinate.Index);
            int pointCount = checked(realUpperIndex - realLowerIndex + 1);
            // Zero or fewer points results when the upper search finds no number at all and
            // returns -1, or when it falls back to a record below the lower index.
            if (pointCount <= 0)
            {
                return System.Array.Empty<Core.Tools.Chart.PointF>();
            }
            Mobile.ViewModels.Chart.IYTransformation yTransformation = drawingArgs.YTransformation;
            Mobile.ViewModels.Chart.IDateTimeTransformation dateTimeTransformation = drawingArgs.DateTimeTransformation;
            Core.Tools.Chart.PointF[] points = new Core.Tools.Chart.PointF[pointCount];
            checked
            {
                // Only the two ends are searched for real values; records between them are mapped
                // as stored, so a NaN close inside the range still reaches GetPixelByPrice.
                for (int i = realLowerIndex; i <= realUpperIndex; i++)
                {
                    float pixelByIndex = (float)drawingArgs.DateTimeTransformationCalculator.GetPixelByIndex(dateTimeTransformation, (double)i);
                    double price = (double)dataManager.Close[i];
                    float pixelByPrice = (float)yTransformation.GetPixelByPrice(price);
                    int pointIndex = i - realLowerIndex;
                    points[pointIndex] = new Core.Tools.Chart.PointF(pixelByIndex, pixelByPrice);
                }
                return points;
            }
        }

        /// <summary>
        /// From the record after endIndex, scans forward past NaN values. When that record lies
        /// past the end of the series, or only NaN values follow, it scans backward instead.
        /// </summary>
        private static int GetRealUpperIndex(Mobile.Domain.DataSeries.IReadOnlyDataSeries<double> bidDataSeries, int endIndex, int dataSeriesCount)
        {
            int i = checked(endIndex + 1);
            if (i < dataSeriesCount)
            {
                checked
                {
                    while (i < dataSeriesCount && double.IsNaN(bidDataSeries[i]))
                        i++;
                    if (i < dataSeriesCount)
                        return i;
                }
            }
            checked
            {
                // The fallback returns the last non-NaN record of the whole series, which can lie
                // before endIndex, or -1 when every value is NaN.
                i = dataSeriesCount - 1;
                while (i >= 0 && double.IsNaN(bidDataSeries[i]))
                    i--;
                return i;
            }
        }

        private static int GetRealLowerIndex(Mobile.Domain.DataSeries.IReadOnlyDataSeries<double> bidDataSeries, int startIndex)
        {
            // Goes one record before startIndex, except at 0, so the segment coming into the
            // screen is drawn. With no real value there, the line starts at startIndex.
            int i = startIndex == 0 ? 0 : checked(startIndex - 1);
            checked
            {
                while (i >= 0 && double.IsNaN(bidDataSeries[i]))
                    i--;
                return i >= 0 ? i : startIndex;
            }
        }

        /// <summary>
        /// Builds the bid and ask paths separately, so the two arrays can differ in length; a
        /// record adds a point only to the side on which it is real. Bid prices are read from the
        /// Open series.
        /// </summary>
        public static Mobile.Views.TrendBars.RealPoints GetRealPoints(in Mobile.Views.TrendBars.DrawingArgs drawingArgs)
        {
            checked
            {
                Mobile.AlgoModel.DataManager.IUIThreadReadOnlyDataManager dataManager = drawingArgs.UIThreadDataManager;
                int correctedMaxIndex = Mobile.Views.TrendBars.LineChartTools.GetCorrectedMaxIndex(drawingArgs.ViewPort.MaxVisibleIndex, dataManager);
                int correctedStartIndex = Mobile.Views.TrendBars.LineChartTools.GetCorrectedStartIndex(drawingArgs.ViewPort.XCoordinate.Index, dataManager);
                // With no records, GetCorrectedMaxIndex returns -1, and a start index past the
                // last record also leaves pointCount at zero or below.
                int pointCount = checked(correctedMaxIndex - correctedStartIndex + 1);
                if (pointCount <= 0)
                {
                    // Returns two empty arrays rather than nulls so callers can read Length or
                    // call Any without checks.
                    return new Mobile.Views.TrendBars.RealPoints(new Core.Tools.Chart.PointF[0], new Core.Tools.Chart.PointF[0]);
                }
                Mobile.ViewModels.Chart.IYTransformation yTransformation = drawingArgs.YTransformation;
                Mobile.ViewModels.Chart.IDateTimeTransformation dateTimeTransformation = drawingArgs.DateTimeTransformation;
                System.Collections.Generic.List<Core.Tools.Chart.PointF> bids = new System.Collections.Generic.List<Core.Tools.Chart.PointF>();
                System.Collections.Generic.List<Core.Tools.Chart.PointF> asks = new System.Collections.Generic.List<Core.Tools.Chart.PointF>();
                for (int i = correctedStartIndex; i <= correctedMaxIndex; i++)
                {
                    float pixelByIndex = (float)drawingArgs.DateTimeTransformationCalculator.GetPixelByIndex(dateTimeTransformation, (double)i);
                    double bid = (double)dataManager.Open[i];
                    double ask = (double)dataManager.Ask[i];
                    if (!double.IsNaN(bid) && dataManager.IsRealBid[i])
                    {
                        bids.Add(new Core.Tools.Chart.PointF(pixelByIndex, (float)yTransformation.GetPixelByPrice(bid)));
                    }
                    if (!double.IsNaN(ask) && dataManager.IsRealAsk[i])
                    {
                        asks.Add(new Core.Tools.Chart.PointF(pixelByIndex, (float)yTransformation.GetPixelByPrice(ask)));
                    }
                }
                return new Mobile.Views.TrendBars.RealPoints(bids.ToArray(), asks.ToArray());
            }
        }

        /// <summary>
        /// Walks left from startIndex until a real ask and a real bid have both been seen, possibly
        /// at different records. For example, startIndex 200 scans 200 down to 150 and returns 200
        /// if the search fails. The scan stops at record 0.
        /// </summary>
        private static int GetCorrectedStartIndex(int startIndex, Mobile.AlgoModel.DataManager.IUIThreadReadOnlyDataManager dataManager)
        {
            bool hasAsk = false;
            bool hasBid = false;
            checked
            {
                for (int index = startIndex; index >= 0 && index >= startIndex - TriesToGetPointOutsideTheScreen; index--)
                {
                    // The flags stay set once seen, so a scan from 200 that meets a real ask at
                    // 198 and a real bid at 180 returns 180.
                    if (dataManager.IsRealAsk[index])
                    {
                        hasAsk = true;
                    }
                    if (dataManager.IsRealBid[index])
                    {
                        hasBid = true;
                    }
                    if (hasAsk && hasBid)
                    {
                        return index;
                    }
                }
                return startIndex;
            }
        }

        /// <summary>
        /// Mirrors GetCorrectedStartIndex going right. From endIndex it walks up to 50 records
        /// forward until a real ask and a real bid have both been seen, and it returns endIndex
        /// when the search fails. Example: endIndex 120, 130 records, a real ask at 122 and a real
        /// bid at 125 return 125.
        /// </summary>
        private static int GetCorrectedMaxIndex(int endIndex, Mobile.AlgoModel.DataManager.IUIThreadReadOnlyDataManager dataManager)
        {
            bool hasAsk = false;
            bool hasBid = false;
            checked
            {
                for (int index = endIndex; index <= endIndex + TriesToGetPointOutsideTheScreen; index++)
                {
                    // RecordCount is reread on each step. Reaching the last record returns it at
                    // once, without checking its flags, so an endIndex at or past the last record
                    // is cut back to it; with no records the result is -1.
                    int lastIndex = dataManager.RecordCount - 1;
                    if (index >= lastIndex)
                    {
                        return lastIndex;
                    }
                    if (dataManager.IsRealAsk[index])
                    {
                        hasAsk = true;
                    }
                    if (dataManager.IsRealBid[index])
                    {
                        hasBid = true;
                    }
                    if (hasAsk && hasBid)
                    {
                        return index;
                    }
                }
                return endIndex;
            }
        }
    }
}
