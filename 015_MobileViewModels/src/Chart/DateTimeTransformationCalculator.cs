/*
 * Converts between bar indices, pixel positions and dates for a chart, using a
 * DateTimeTransformation snapshot for the horizontal state. Index-to-date lookups go to the
 * date-time calculation service, which interpolates open times and maps dates back to indices with
 * a chosen rounding. The user time offset service converts between UTC and the user's time. Pixel
 * math is linear: the first visible bar sits at the zoom's gap between bars minus the coordinate's
 * pixel offset, and each index step adds one total bar width.
 */
using System;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.TrendBars;
using Mobile.Domain.TrendBars.ExtrapolationBars;
using Mobile.Domain.User;
using Mobile.ViewModels.Chart.Panels;


namespace Mobile.ViewModels.Chart;

public sealed class DateTimeTransformationCalculator : IDateTimeTransformationCalculator
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(DateTimeTransformationCalculator));
    
    private readonly IDateTimeCalculationService _dateTimeCalculationService;
    private readonly IUserTimeOffsetService _userTimeOffsetService;

    public DateTimeTransformationCalculator(
        IDateTimeCalculationService dateTimeCalculationService,
        IUserTimeOffsetService userTimeOffsetService)
    {
        _dateTimeCalculationService = dateTimeCalculationService;
        _userTimeOffsetService = userTimeOffsetService;
    }

    public DateTime StartDate(IDateTimeTransformation dateTimeTransformation) =>
        _dateTimeCalculationService.GetInterpolatedOpenTime(dateTimeTransformation.XCoordinate.Index);

    public DateTime EndDate(IDateTimeTransformation dateTimeTransformation)
    {
        // Clamps the end index to the last index with data, so an end index of 120 with data up to
        // 110 reports the open time of bar 110.
        var index = dateTimeTransformation.EndIndex > dateTimeTransformation.EndOfAvailableDataIndex
            ? dateTimeTransformation.EndOfAvailableDataIndex
            : dateTimeTransformation.EndIndex;

        return _dateTimeCalculationService.GetInterpolatedOpenTime(index);
    }

    public TimeSpan UserTimeOffset() => _userTimeOffsetService.UserTimeOffset;

    /// <summary>
    /// Example: bar gap 2, coordinate offset 5, first visible index 100, bar width 10; index 103
    /// maps to (2 - 5) + 3 * 10 = 27.
    /// </summary>
    public double GetPixelByIndex(
        IDateTimeTransformation dateTimeTransformation,
        double index) =>
        GetOffsetOfFirstBar(dateTimeTransformation) + (index - dateTimeTransformation.XCoordinate.Index) * dateTimeTransformation.ZoomParameters.TotalBarWidthPixels;

    /// <summary>
    /// Returns absolute pixel position of the date and time which contains current bar.
    /// When last date can't be precisely matched, round up to next one to minimize effect
    /// of precision loss.
    /// </summary>
    public double GetPixelByDateTime(IDateTimeTransformation dateTimeTransformation, DateTime dateTime) =>
        GetPixelByDateTime(dateTimeTransformation, dateTime, RoundedTo.Up);

    public double GetPixelByDateTime(
        IDateTimeTransformation dateTimeTransformation,
        DateTime dateTime,
        RoundedTo roundedTo)
    {
        var indexOrNull = _dateTimeCalculationService.GetIndexByInterpolatedOpenTime(dateTime, roundedTo);
        // A date the service cannot map to an index yields pixel 0 instead of null.
        return indexOrNull == null ? 0 : GetPixelByIndex(dateTimeTransformation, indexOrNull.Value);
    }

    /// <summary>
    /// Inverse of GetPixelByIndex: with the numbers from that example, pixel 27 gives (27 + 3) / 10
    /// + 100 = 103.
    /// </summary>
    public double GetIndexByPixel(
        IDateTimeTransformation dateTimeTransformation,
        double pixel) =>
        (pixel - GetOffsetOfFirstBar(dateTimeTransformation)) / dateTimeTransformation.ZoomParameters.TotalBarWidthPixels +
        dateTimeTransformation.XCoordinate.Index;

    public DateTime GetDateTimeByPixel(
        IDateTimeTransformation dateTimeTransformation,
        double pixel)
    {
        // A NaN pixel is read as 0, because the checked cast below throws on NaN just as it does
        // on values outside the int range.
        if (double.IsNaN(pixel))
        {
            pixel = 0;
        }

        // Flooring picks the bar that contains the pixel: 103.7 gives bar 103 and -0.5 gives bar
        // -1.
        var index = checked((int)Math.Floor(GetIndexByPixel(dateTimeTransformation, pixel)));
        return GetDateTimeByIndex(index);
    }

    public double GetPixelDistanceFromIndexDistance(
        IDateTimeTransformation dateTimeTransformation,
        double indexDistance) =>
        indexDistance * dateTimeTransformation.ZoomParameters.TotalBarWidthPixels;

    public DateTime GetUserDateTimeByIndex(int index)
    {
        var utcDateTime = GetDateTimeByIndex(index);
        return _userTimeOffsetService.UtcToUserTime(utcDateTime);
    }

    public DateTime GetDateTimeByIndex(int index) => _dateTimeCalculationService.GetInterpolatedOpenTime(index);

    public int? GetIndexOrNullByDateTime(DateTime? dateTime) =>
        dateTime == null
            ? null
            : _dateTimeCalculationService.GetIndexByInterpolatedOpenTime(dateTime.Value, RoundedTo.Down);

    /// <summary>
    /// User time is converted to UTC first, and the lookup rounds to the nearest index, unlike
    /// GetIndexOrNullByDateTime, which rounds down.
    /// </summary>
    public int? GetIndexByUserDateTime(DateTime dateTime)
    {
        var utcDateTime = _userTimeOffsetService.UserTimeToUtc(dateTime);
        return _dateTimeCalculationService.GetIndexByInterpolatedOpenTime(utcDateTime, RoundedTo.Nearest);
    }

    public double? GetAbsolutePixelByDateTime(
        IDateTimeTransformation dateTimeTransformation,
        DateTime dateTime)
    {
        // The nearest index is taken as the right neighbour and the one before it as the left; the
        // date's position between their open times gives a fractional index.
        var indexRightOrNull = _dateTimeCalculationService.GetIndexByInterpolatedOpenTime(dateTime, RoundedTo.Nearest);
        if (indexRightOrNull == null)
        {
            return null;
        }
        var indexLeftOrNull = indexRightOrNull - 1;
        if (indexLeftOrNull == null)
        {
            return null;
        }
        var dateTimeLeft = GetDateTimeByIndex(indexLeftOrNull.Value);
        var dateTimeRight = GetDateTimeByIndex(indexRightOrNull.Value);
        var leftSpan = dateTime - dateTimeLeft;
        var rightSpan = dateTimeRight - dateTimeLeft;
        // Example: left opens at 10:00, right at 10:05, a date of 10:02 gives ratio 0.4 and
        // fractional index left + 0.4; equal open times give ratio 0 instead of dividing by zero.
        var timeRatio = Math.Abs(rightSpan.TotalMilliseconds) > double.Epsilon ? leftSpan.TotalMilliseconds / rightSpan.TotalMilliseconds : 0;
        var absoluteIndex = timeRatio + indexLeftOrNull.Value;
        var result = GetPixelByIndex(dateTimeTransformation, absoluteIndex);
        
        // A NaN pixel is logged with all intermediate values but is still returned.
        if (double.IsNaN(result))
        {
            _logger.Info($"dateTime: {dateTime}, dateTimeLeft: {dateTimeLeft}, dateTimeRight: {dateTimeRight}");
            _logger.Info($"indexLeft: {indexLeftOrNull}, indexRight: {indexRightOrNull}, timeRatio: {timeRatio}, absoluteIndex: {absoluteIndex}");
            _logger.Error($"CTXM-9724 result is NaN", false);
        }
        
        return result;
    }

    public DateTime GetAbsoluteDateTimeByPixel(IDateTimeTransformation dateTimeTransformation, double pixel)
    {
        var indexDouble = GetIndexByPixel(dateTimeTransformation, pixel);
        // The integer part picks the left bar and the fraction scales the gap to the next bar:
        // index 7.25 with hourly bars gives bar 7's open time plus 15 minutes.
        var indexLeft = checked((int)indexDouble);
        var percentage = indexDouble - indexLeft;
        var dateTimeLeft = GetDateTimeByIndex(indexLeft);
        var dateTimeRight = GetDateTimeByIndex(checked(indexLeft + 1));
        var span = TimeSpan.FromMilliseconds(percentage * (dateTimeRight - dateTimeLeft).TotalMilliseconds);
        var result = dateTimeLeft + span;
        return result;
    }

    public DateTime UtcToUserTime(DateTime utcDateTime)
    {
        return _userTimeOffsetService.UtcToUserTime(utcDateTime);
    }

    private static double GetOffsetOfFirstBar(IDateTimeTransformation dateTimeTransformation)
    {
        return dateTimeTransformation.ZoomParameters.DistanceBetweenBarsPixels - dateTimeTransformation.XCoordinate.OffsetPixels;
    }
}
