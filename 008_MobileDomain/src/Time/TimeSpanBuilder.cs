/*
 * Fluent TimeSpan helpers: Days and Day build identical whole-day spans, while Hours and Minutes
 * add int.Hours() and int.Minutes() to an existing span.
 */
namespace Mobile.Domain.Time;

using System;
using Core.Tools.Extensions;


public static class TimeSpanBuilder
{
	public static TimeSpan Days(this int days)
	{
		return new TimeSpan(days, 0, 0, 0);
	}

	public static TimeSpan Day(this int days)
	{
		return new TimeSpan(days, 0, 0, 0);
	}

	public static TimeSpan Hours(this TimeSpan timeSpan, int hours)
	{
		return timeSpan.Add(hours.Hours());
	}

	public static TimeSpan Minutes(this TimeSpan timeSpan, int minutes)
	{
		return timeSpan.Add(minutes.Minutes());
	}
}
