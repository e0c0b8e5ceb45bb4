/*
 * Null-passing wrappers over the IUserTimeService conversions: a null input returns null without
 * calling the service, and any other value is converted.
 */
namespace Mobile.Domain.Time;

using System;
using User;

public static class ExtendedTimeServiceExtensions
{
	public static DateTime? UtcToUserTime(this IUserTimeService timeService, DateTime? utcTime)
	{
		return utcTime == null
			? null
			: timeService.UtcToUserTime(utcTime.Value);
	}

	public static DateTime? UserTimeToUtc(this IUserTimeService timeService, DateTime? userTime)
	{
		return userTime == null
			? null
			: timeService.UserTimeToUtc(userTime.Value);
	}
}
