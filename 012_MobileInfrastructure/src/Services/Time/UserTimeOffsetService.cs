/*
 * Holds the user's chosen UTC offset through the persistence service and converts times between
 * UTC and that offset. A change is persisted first, then TimeOffsetChanged and every registered
 * listener are notified, so handlers that read UserTimeOffset see the new value. Conversions read
 * the offset on each call, so their results follow later changes.
 */
using System;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Mobile.Domain.Application.Events;
using Mobile.Domain.Time;
using Mobile.Domain.User;
namespace Mobile.Infrastructure.Services.Time;
[Export(typeof(IUserTimeOffsetService)),Export(typeof(IExtendedUserTimeOffsetService))]
public sealed class UserTimeOffsetService:IExtendedUserTimeOffsetService
{
	private static readonly ILogger _logger= LoggerFactory.GetClassLogger(nameof(UserTimeOffsetService));

	private readonly Event<IUserTimeOffsetChangedEventListener> _userTimeOffsetChangedEvent=new();
	private readonly IUserTimeOffsetPersistenceService _userTimeOffsetPersistenceService;

	public UserTimeOffsetService(IUserTimeOffsetPersistenceService userTimeOffsetPersistenceService)
	{
		_userTimeOffsetPersistenceService=userTimeOffsetPersistenceService;
	}
	
	public IEvent<IUserTimeOffsetChangedEventListener> UserTimeOffsetChangedEvent => _userTimeOffsetChangedEvent;
	
	public event Action TimeOffsetChanged;
	
	public TimeSpan UserTimeOffset
	{
		get=>_userTimeOffsetPersistenceService.UserTimeOffset;
		set
		{
			// An unchanged value is not logged, saved or announced.
			if(_userTimeOffsetPersistenceService.UserTimeOffset==value)
			{
				return;
			}
			
			_logger.Info($"User time offset changed from {_userTimeOffsetPersistenceService.UserTimeOffset} to {value}");
			
			_userTimeOffsetPersistenceService.UserTimeOffset=value;
			
			TimeOffsetChanged.Raise();
			_userTimeOffsetChangedEvent.ForEachListener(l=>l.OnUserTimeOffsetChanged());
		}
	}

	public DateTime ConvertToUserTime(DateTimeWithTimeZone dateTimeWithTimeZone)
	{
		return UtcToUserTime(dateTimeWithTimeZone.DateTimeInUtc);
	}

	/// <summary>
	/// Only persistence services that implement the extended interface are reset; otherwise nothing
	/// happens. No change events are raised here.
	/// </summary>
	public void Reset()
	{
		(_userTimeOffsetPersistenceService as IExtendedUserTimeOffsetPersistenceService)?.Reset();
	}

	/// <summary>Converts from UTC time to the expected user time based on the one set by the user.</summary>
	public DateTime UtcToUserTime(DateTime utcTime)
	{
		var userTimeOffset=UserTimeOffset;
		return UtcToUserTime(utcTime,userTimeOffset);
	}

	/// <summary>
	/// Converts from user time based on the one set by the user to UTC time.
	/// Note that if the user changes the time offset, the output of this method can change.
	/// </summary>
	public DateTime UserTimeToUtc(DateTime userTime)
	{
		// MinValue is returned as is, marked UTC, so a positive offset is never subtracted from
		// it, which DateTime would reject.
		if(userTime==DateTime.MinValue)
			return DateTime.SpecifyKind(DateTime.MinValue,DateTimeKind.Utc);

		// Example: 15:00 user time with an offset of +03:00 gives 12:00 UTC.
		return DateTime.SpecifyKind(userTime.Subtract(UserTimeOffset),DateTimeKind.Utc);
	}

	private static DateTime UtcToUserTime(in DateTime utcTime,in TimeSpan userTimeOffset)
	{
		// Results at or before MinValue are clamped to MinValue. For example, 01:00 on MinValue's
		// day with an offset of -02:00 sums below it and returns MinValue instead of letting Add
		// throw. The checked keyword makes an overflowing tick sum throw OverflowException instead
		// of wrapping.
		if(checked(utcTime.Ticks+userTimeOffset.Ticks)<=DateTime.MinValue.Ticks)
			return DateTime.SpecifyKind(DateTime.MinValue,DateTimeKind.Local);

		return DateTime.SpecifyKind(utcTime.Add(userTimeOffset),DateTimeKind.Local);
	}
}
