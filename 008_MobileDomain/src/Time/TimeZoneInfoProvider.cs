namespace Mobile.Domain.Time;

using Core.Container;
using System;

#if !ASTRAL_TERMINAL
using ILogger = Core.Tools.Application.Instrumentation.Log.ILogger;
using LoggerFactory = Core.Tools.Application.Instrumentation.Log.LoggerFactory;
#endif

[Export(typeof(ITimeZoneInfoProvider))]
public sealed class TimeZoneInfoProvider: ITimeZoneInfoProvider
{
	private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(TimeZoneInfoProvider));

#pragma warning disable S3011
	public static readonly Lazy<TimeZoneInfo>
#pragma warning restore S3011
		NewYorkTimeZoneLazy = new(GetEstOrNewYorkTimeZone);

	public string LocalComputerTimeZone => TimeZone.CurrentTimeZone.StandardName;

	const string SerializedNewYorkTimeZone = "America/New_York;-300;America/New_York;EST;EDT;[01:01:0001;12:31:2006;60;[0;02:00:00;4;1;0;];[0;02:00:00;10;5;0;];][01:01:2007;12:31:9999;60;[0;02:00:00;3;2;0;];[0;02:00:00;11;1;0;];];";

	/// <summary>
	/// Return a 'TimeZoneInfo' object that corresponds to the New York time zone.
	/// In some cases the timezone id is not recognized by .Net.
	/// That's why we try to find timezone by id, and if it fails, we load serialized data.
	/// </summary>
	/// <returns>New York timezone in a system-dependent representation.</returns>
	private static TimeZoneInfo GetEstOrNewYorkTimeZone()
	{
		try
		{
			return TimeZoneInfo.FindSystemTimeZoneById(id: "America/New_York");
		}
		catch (TimeZoneNotFoundException)
		{
			try
			{
				return TimeZoneInfo.FromSerializedString(source: SerializedNewYorkTimeZone);
			}
			catch (Exception exc)
			{
				_logger.Warn(
					exc, 
					$"{nameof(GetEstOrNewYorkTimeZone)} failed for {nameof(SerializedNewYorkTimeZone)}." +
					$" Stacktrace: {Environment.StackTrace}");
				throw;
			}
		}
	}

	/// <summary>
	/// Get the timezone using the OS timezone id.
	/// </summary>
	/// <param name="id">The OS Timezone Id i.e. America/New_York, Antarctica/Syowa</param>
	/// <returns>A 'TimeZoneInfo' object that corresponds to the timezone.</returns>
	public static TimeZoneInfo FindSystemTimeZoneById(string id)
	{
		try
		{
			return TimeZoneInfo.FindSystemTimeZoneById(id);
		}
		catch (Exception exc)
		{
			_logger.Warn(exc, $"{nameof(FindSystemTimeZoneById)} failed for id: {id}. Stacktrace: {Environment.StackTrace}");
			throw;
		}
	}
}
