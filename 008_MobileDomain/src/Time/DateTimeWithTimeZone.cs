using Core.Tools.Extensions;
using Core.Tools.Time;

namespace Mobile.Domain.Time;

using System;

#if !ASTRAL_TERMINAL
using ILogger = Core.Tools.Application.Instrumentation.Log.ILogger;
using LoggerFactory = Core.Tools.Application.Instrumentation.Log.LoggerFactory;
#endif

/// <summary>
/// Represents the instant in time with ability to apply it to with timezone of choice
/// </summary>
public readonly struct DateTimeWithTimeZone : IComparable<DateTimeWithTimeZone>
{
	private readonly TimeZoneInfo _timeZone;

	public DateTimeWithTimeZone(DateTime dateTime, TimeZoneInfo timeZone)
	{
		if (dateTime.Kind == DateTimeKind.Local)
		{
			_logger.DevError($"Time must not be in local timezone");
		}
		if (timeZone.IsInvalidTime(dateTime))
		{
			_logger.Info($"time = {dateTime}, timeZone = {timeZone.DisplayName}");
			_logger.DevError("Time is invalid and can't be converted to UTC");
		}
		if (timeZone.IsAmbiguousTime(dateTime))
		{
			// Time is ambiguous, typically because the clocks are moved backwards
			// For this reason, DST creates and destroys time so login at 2:30AM will be irreproducible with the same TimeZoneInfo.ConvertTimeToUTC()
			_logger.Info($"time = {dateTime}, timeZone = {timeZone.DisplayName}");
			_logger.Info("Time is ambiguous and can't be converted to UTC");
		}
		_timeZone = timeZone;
		DateTime = dateTime;
		DateTimeInUtc = dateTime.Kind == DateTimeKind.Utc
			? dateTime
			: dateTime.ConvertTimeToUtc(_timeZone);
	}

	private DateTimeWithTimeZone(DateTime dateTime, DateTime dateTimeInUtc, TimeZoneInfo timeZone)
	{
		_timeZone = timeZone;
		DateTime = dateTime;
		DateTimeInUtc = dateTimeInUtc;
	}

	public DateTimeWithTimeZone GetStartOfTheWeek(DayOfWeek dayOfWeek)
	{
		return new DateTimeWithTimeZone(DateTime.GetStartOfTheWeekInLocal(dayOfWeek), _timeZone);
	}

	public int GetSecondsFromStartOfTheWeek()
	{
		return DateTime.GetSecondsFromStartOfTheWeek();
	}

	public DateTimeWithTimeZone MoveToYear(int year)
	{
		var newDateTime = DateTimeInUtc.AddYears(year - DateTimeInUtc.Year);
		return CreateFromUtc(newDateTime, _timeZone);
	}

	public DateTimeWithTimeZone Add(TimeSpan value)
	{
		return CreateFromUtc(DateTimeInUtc.Add(value), _timeZone);
	}

	public DateTimeWithTimeZone AddSeconds(double value)
	{
		return CreateFromUtc(DateTimeInUtc.AddSeconds(value), _timeZone);
	}

	public DateTimeWithTimeZone AddDays(double value)
	{
		return CreateFromUtc(DateTimeInUtc.AddDays(value), _timeZone);
	}

	#region operators

	public static bool operator ==(DateTimeWithTimeZone dateTime1, DateTimeWithTimeZone dateTime2)
	{
		return dateTime1.DateTimeInUtc == dateTime2.DateTimeInUtc;
	}

	public static bool operator !=(DateTimeWithTimeZone dateTime1, DateTimeWithTimeZone dateTime2)
	{
		return dateTime1.DateTimeInUtc != dateTime2.DateTimeInUtc;
	}

	public static bool operator >(DateTimeWithTimeZone dateTime1, DateTimeWithTimeZone dateTime2)
	{
		return dateTime1.DateTimeInUtc > dateTime2.DateTimeInUtc;
	}

	public static bool operator <(DateTimeWithTimeZone dateTime1, DateTimeWithTimeZone dateTime2)
	{
		return dateTime1.DateTimeInUtc < dateTime2.DateTimeInUtc;
	}

	public static bool operator >=(DateTimeWithTimeZone dateTime1, DateTimeWithTimeZone dateTime2)
	{
		return dateTime1.DateTimeInUtc >= dateTime2.DateTimeInUtc;
	}

	public static bool operator <=(DateTimeWithTimeZone dateTime1, DateTimeWithTimeZone dateTime2)
	{
		return dateTime1.DateTimeInUtc <= dateTime2.DateTimeInUtc;
	}

	public static TimeSpan operator -(DateTimeWithTimeZone dateTime1, DateTimeWithTimeZone dateTime2)
	{
		return dateTime1.DateTimeInUtc - dateTime2.DateTimeInUtc;
	}

	public static DateTimeWithTimeZone operator +(DateTimeWithTimeZone dateTime, TimeSpan timeSpan)
	{
		var result = dateTime.DateTimeInUtc.Add(timeSpan);
		return CreateFromUtc(result, dateTime._timeZone);
	}

	#endregion

	public DateTime DateTime { get; }

	public DateTime DateTimeInUtc { get; }

	public bool Equals(DateTimeWithTimeZone other)
	{
		return DateTimeInUtc.Equals(other.DateTimeInUtc);
	}

	public override bool Equals(object obj)
	{
		return obj is DateTimeWithTimeZone && Equals((DateTimeWithTimeZone) obj);
	}

	public override int GetHashCode()
	{
		return DateTimeInUtc.GetHashCode();
	}

	public static DateTimeWithTimeZone MinValue
	{
		get { return new DateTimeWithTimeZone(DateTime.MinValue, TimeZoneInfo.Utc); }
	}

	/// <summary>
	/// Creates new instance from DateTime in Utc.
	/// </summary>
	/// <returns>Date and time object.</returns>
	public static DateTimeWithTimeZone CreateFromUtc(DateTime dateTimeInUtc, TimeZoneInfo timeZone)
	{
		if (dateTimeInUtc.Kind != DateTimeKind.Utc)
		{
			_logger.DevError("Time must be in Utc timezone");
		}
		return new DateTimeWithTimeZone(dateTimeInUtc.ConvertTimeFromUtc(timeZone), dateTimeInUtc, timeZone);
	}

	public int CompareTo(DateTimeWithTimeZone other)
	{
		return DateTimeInUtc.CompareTo(other.DateTimeInUtc);
	}

	private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(DateTimeWithTimeZone));
}
