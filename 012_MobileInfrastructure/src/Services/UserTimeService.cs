/*
 * Combines server time with a user-chosen offset to give a user-facing clock. Conversions, the
 * offset itself and its change events pass straight through to the offset service, and server-time
 * queries go to the time service. Ready status follows the time service. When server time is
 * unknown, UserNow is null and UserOrLocalNow falls back to the local time service.
 */
using System;
using Core.Container;
using Mobile.Domain.Application.Events;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Time;
using Mobile.Domain.User;

namespace Mobile.Infrastructure.Services
{
	[Export(typeof(IUserTimeService))]
	public sealed class UserTimeService : ReadyStatusWrapper, IUserTimeService
	{
		private readonly ILocalTimeService _localTimeService;
		private readonly ITimeService _timeService;
		private readonly IUserTimeOffsetService _userTimeOffsetService;
		
		public UserTimeService(ITimeService timeService, IUserTimeOffsetService userTimeOffsetService, ILocalTimeService localTimeService) : base(timeService)
		{
			_timeService = timeService;
			_userTimeOffsetService = userTimeOffsetService;
			_localTimeService = localTimeService;
		}

		public DateTime UserOrLocalNow => UserNow ?? _localTimeService.LocalNow;

		public DateTime? ServerUtcNow => _timeService.ServerUtcNow;

		public DateTimeWithTimeZone? GetServerNowInTimeZone(TimeZoneInfo timeZoneInfo)
		{
			return _timeService.GetServerNowInTimeZone(timeZoneInfo);
		}

		public IEvent<IUserTimeOffsetChangedEventListener> UserTimeOffsetChangedEvent => _userTimeOffsetService.UserTimeOffsetChangedEvent;

		/// <summary>
		/// Reads and writes go straight to the offset service, which holds the only copy of the
		/// offset.
		/// </summary>
		public TimeSpan UserTimeOffset { get { return _userTimeOffsetService.UserTimeOffset;} set {_userTimeOffsetService.UserTimeOffset = value;} }

		public event Action TimeOffsetChanged
		{
			add { _userTimeOffsetService.TimeOffsetChanged += value; }
			remove { _userTimeOffsetService.TimeOffsetChanged -= value; }
		}

		public DateTime UserTimeToUtc(DateTime userTime)
		{
			return _userTimeOffsetService.UserTimeToUtc(userTime);
		}

		public DateTime UtcToUserTime(DateTime utcTime)
		{
			return _userTimeOffsetService.UtcToUserTime(utcTime);
		}

		public DateTime ConvertToUserTime(DateTimeWithTimeZone dateTimeWithTimeZone)
		{
			return _userTimeOffsetService.ConvertToUserTime(dateTimeWithTimeZone);
		}

		public DateTime? UserNow
		{
			get
			{
				var serverUtcNow = ServerUtcNow;
				if (!serverUtcNow.HasValue)
				{
					return null;
				}
				// Example: server UTC 12:00 with an offset of +3 hours gives 15:00. The result is
				// marked Local, although the offset applied is the user's setting, not the
				// device's zone.
				return DateTime.SpecifyKind(serverUtcNow.Value.Add(_userTimeOffsetService.UserTimeOffset), DateTimeKind.Local);
			}
		}

		/// <summary>
		/// Converts two user times with the current offset in one call and returns them in the
		/// order given.
		/// </summary>
		public (DateTime, DateTime) UserTimeToUtc(DateTime userTime1, DateTime userTime2)
		{
			return (_userTimeOffsetService.UserTimeToUtc(userTime1), _userTimeOffsetService.UserTimeToUtc(userTime2));
		}
	}
}
