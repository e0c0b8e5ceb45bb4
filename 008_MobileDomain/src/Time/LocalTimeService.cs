/*
 * Reads the device clock as UTC and as local time, each passed through TruncateToMilliseconds,
 * plus the local zone's current UTC offset.
 */
namespace Mobile.Domain.Time;

using Core.Tools.Extensions;
using System;
using Core.Tools.Time;
using Core.Container;
using Core.Tools.Application;
using Mobile.Domain.Extensions;

[Export(typeof(ILocalTimeService))]
public sealed class LocalTimeService : ILocalTimeService
{
	public DateTime LocalUtcNow => DateTime.UtcNow.TruncateToMilliseconds();

	public DateTime LocalNow => DateTime.Now.TruncateToMilliseconds();

	public TimeSpan TimeOffset => TimeZoneInfo.Local.GetUtcOffset();
}
