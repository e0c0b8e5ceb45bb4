using System.Collections.Generic;

namespace Mobile.ViewModels.ValueSources.Orders;

/// <summary>
/// A calendar distance split into years, months, days, hours, minutes and seconds, as computed by
/// TimeDistanceCalculator. ToString gives a compact label such as "1y 2mo 3d 04:05:06"; a zero
/// distance gives an empty string.
/// </summary>
public readonly struct TimeDistance
{
  public TimeDistance(int years, int months, int days, int hours, int minutes, int seconds)
  {
    Years = years;
    Months = months;
    Days = days;
    Hours = hours;
    Minutes = minutes;
    Seconds = seconds;
  }

  public int Years { get; }
  public int Months { get; }
  public int Days { get; }
  public int Hours { get; }
  public int Minutes { get; }
  public int Seconds { get; }

  public bool IsZero => Years == 0 && Months == 0 && Days == 0 && Hours == 0 && Minutes == 0 && Seconds == 0;

  public override string ToString()
  {
    if (IsZero)
      return string.Empty;

    var parts = new List<string>();
    if (Years > 0)
      parts.Add(Years + "y");
    if (Months > 0)
      parts.Add(Months + "mo");
    if (Days > 0)
      parts.Add(Days + "d");
    parts.Add($"{Hours:00}:{Minutes:00}:{Seconds:00}");
    return string.Join(" ", parts);
  }
}
