/*
 * Splits a trading window into the weekday name and the time of day for its start and its end,
 * dropping the calendar date.
 */
using System; 
 
namespace Mobile.Domain.Symbols 
{ 
  public class MarketSession 
  { 
    public MarketSession(DateTime tradingTimeFrom, DateTime tradingTimeTo) 
    { 
      // DayOfWeek.ToString gives the enum name, such as "Monday".
      DayOfWeekFrom = tradingTimeFrom.DayOfWeek.ToString(); 
      TimeSpanFrom = tradingTimeFrom.TimeOfDay; 
 
      DayOfWeekTo = tradingTimeTo.DayOfWeek.ToString(); 
      TimeSpanTo = tradingTimeTo.TimeOfDay; 
    } 
 
    public string DayOfWeekFrom { get; } 
 
    public TimeSpan TimeSpanFrom { get; } 
 
    public string DayOfWeekTo { get; } 
 
    public TimeSpan TimeSpanTo { get; } 
  } 
} 
