/*
 * Fixed timing values for the economic calendar, built with the integer TimeSpan extensions: a
 * ten-minute cache validity, two one-minute spans, a one-hour recent-events span and three
 * one-second delays.
 */
using Core.Tools.Extensions;
using System;

namespace Mobile.Infrastructure.Server.EconomicCalendar;

public class EconomicCalendarConstants
{
    public static readonly TimeSpan CacheValidityInterval = 10.Minutes();
    public static readonly TimeSpan ActualDataUpdateDelay = 1.Minute();
    public static readonly TimeSpan PartialEventsUpdateTimeSpan = 1.Minute();
    public static readonly TimeSpan RecentEventsTimeSpan = 1.Hour();
    public static readonly TimeSpan CurrentEventsUpdateDelay = 1.Second();
    public static readonly TimeSpan EventStatusUpdateDelay = 1.Second();
    public static readonly TimeSpan CalendarUpdateMinimalDelay = 1.Second();
}
