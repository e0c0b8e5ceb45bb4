/*
 * Two switches translate ROI periods between the server enum and the app enum, one in each
 * direction, mostly renaming members (Day to OneDay, Year to OneYear). Every value one switch
 * handles, the other handles too, so translating there and back returns the starting value. An
 * unhandled value throws ArgumentOutOfRangeException with the value attached.
 */
using System;
using Core.Protobuf.JavaMirror.Messages;
using Mobile.Domain.Copy.Roi;

namespace Mobile.Infrastructure.Translators
{
    /// <summary>
    /// ROI periods between the app and the server, one to one.
    /// </summary>
    public static class StrategyRoiPeriodExtensions
    {
        public static StrategyRoiPeriod ToStrategyRoiPeriod(this ProtoTimeFrameRoi self)
        {
            switch (self)
            {
                case ProtoTimeFrameRoi.All:
                    return StrategyRoiPeriod.All;
                case ProtoTimeFrameRoi.Day:
                    return StrategyRoiPeriod.OneDay;
                case ProtoTimeFrameRoi.Week:
                    return StrategyRoiPeriod.OneWeek;
                case ProtoTimeFrameRoi.Month:
                    return StrategyRoiPeriod.OneMonth;
                case ProtoTimeFrameRoi.ThreeMonths:
                    return StrategyRoiPeriod.ThreeMonths;
                case ProtoTimeFrameRoi.SixMonths:
                    return StrategyRoiPeriod.SixMonths;
                case ProtoTimeFrameRoi.Year:
                    return StrategyRoiPeriod.OneYear;
                default:
                    // Example: ProtoTimeFrameRoi.Week becomes StrategyRoiPeriod.OneWeek, and
                    // ToProtoTimeFrameRoi turns that back into Week.
                    throw new ArgumentOutOfRangeException(nameof(self), self, null);
            }
        }

        /// <summary>
        /// App to server; ThreeMonths and SixMonths keep their names on both sides, while the rest
        /// are renamed.
        /// </summary>
        public static ProtoTimeFrameRoi ToProtoTimeFrameRoi(this StrategyRoiPeriod self)
        {
            switch (self)
            {
                case StrategyRoiPeriod.All:
                    return ProtoTimeFrameRoi.All;
                case StrategyRoiPeriod.OneDay:
                    return ProtoTimeFrameRoi.Day;
                case StrategyRoiPeriod.OneWeek:
                    return ProtoTimeFrameRoi.Week;
                case StrategyRoiPeriod.OneMonth:
                    return ProtoTimeFrameRoi.Month;
                case StrategyRoiPeriod.ThreeMonths:
                    return ProtoTimeFrameRoi.ThreeMonths;
                case StrategyRoiPeriod.SixMonths:
                    return ProtoTimeFrameRoi.SixMonths;
                case StrategyRoiPeriod.OneYear:
                    return ProtoTimeFrameRoi.Year;
                default:
                    throw new ArgumentOutOfRangeException(nameof(self), self, null);
            }
        }
    }
}
