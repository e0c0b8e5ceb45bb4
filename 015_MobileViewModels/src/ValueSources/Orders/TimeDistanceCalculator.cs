/*
 * Splits the span between two DateTime values of the same Kind into years, months, days, hours,
 * minutes and seconds. It peels off whole years, then whole months, and takes the remainder as a
 * TimeSpan.
 */
using System;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;

namespace Mobile.ViewModels.ValueSources.Orders;

[Export(typeof(ITimeDistanceCalculator))]
public class TimeDistanceCalculator : ITimeDistanceCalculator
{
  private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(TimeDistanceCalculator));

  public TimeDistance Calculate(DateTime frm, DateTime to)
  {
    if (frm.Kind != to.Kind)
    {
      throw new ArgumentException("from.Kind != to.Kind", nameof(frm));
    }

    try
    {
      return CalculateInternal(frm, to);
    }
    catch (ArgumentOutOfRangeException ex)
    {
      // Logs both inputs in round-trip format, then rethrows the same exception.
      _logger.Info($"Calculate input arguments: frm: {frm:O}, to: {to:O}");
      _logger.Error(ex, "CTXM-5499 and CTXM-5233");
      throw;
    }
  }

  private static TimeDistance CalculateInternal(DateTime frm, DateTime to)
  {
    if (to < frm)
    {
      throw new InvalidOperationException("'To' date must be not less than 'from' date");
    }

    // cut off milliseconds
    frm = new DateTime(frm.Year, frm.Month, frm.Day, frm.Hour, frm.Minute, frm.Second);

    // From 15 March to 10 February three years later, years starts at 3 and moves to back before
    // from, so years becomes 2. CountMonths then gives 10, and the rest is 26 days.
    var years = 0;
    if (to.Year > frm.Year)
    {
      years = to.Year - frm.Year;
      to = to.AddYears(-years);
      if (to < frm)
      {
        to = to.AddYears(1);
        years -= 1;
      }
    }

    var months = CountMonths(frm, to);
    to = to.AddMonths(-months);

    var rest = to - frm;

    return new TimeDistance(years, months, rest.Days, rest.Hours, rest.Minutes, rest.Seconds);
  }

  private static int CountMonths(DateTime now, DateTime targetValue)
  {
    var months = 0;
    while (months < 12)
    {
      // Uses >=, so a gap of exactly one month yields 0 months and that month's length in days.
      if (now.AddMonths(months + 1) >= targetValue)
      {
        break;
      }

      months += 1;
    }

    return months;
  }
}
