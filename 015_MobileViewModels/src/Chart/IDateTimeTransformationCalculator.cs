/*
 * Converts between chart pixels, bar indexes and date-times against a supplied
 * IDateTimeTransformation. It also gives the user's time offset and converts UTC to user time.
 */
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.TrendBars.ExtrapolationBars;
using Mobile.Domain.User;
using Mobile.ViewModels.Chart.Panels;
using System;
using Mobile.Domain.TrendBars;

namespace Mobile.ViewModels.Chart;

public interface IDateTimeTransformationCalculator
{
    TimeSpan UserTimeOffset();
    double GetPixelByIndex(IDateTimeTransformation dateTimeTransformation, double index);
    double GetPixelByDateTime(IDateTimeTransformation dateTimeTransformation, DateTime dateTime);
    double GetPixelByDateTime(IDateTimeTransformation dateTimeTransformation, DateTime dateTime, RoundedTo roundedTo);
    DateTime GetDateTimeByPixel(IDateTimeTransformation dateTimeTransformation, double pixel);
    double GetIndexByPixel(IDateTimeTransformation dateTimeTransformation, double pixel);
    /// <summary>
    /// These two index lookups take a whole index and no transformation, unlike the pixel
    /// conversions.
    /// </summary>
    DateTime GetUserDateTimeByIndex(int index);
    DateTime GetDateTimeByIndex(int index);
    double? GetAbsolutePixelByDateTime(IDateTimeTransformation dateTimeTransformation, DateTime dateTime);
    DateTime UtcToUserTime(DateTime utcDateTime);
}
