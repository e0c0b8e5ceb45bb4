namespace Mobile.Domain.Time;

using System;


/// <summary>
/// Trading schedule time item
/// </summary>
public class TradingTime
{
	/// <summary>
	/// Trading schedule time item constructor.
	/// </summary>
	/// <param name="seconds">Seconds in a day to start off</param>
	public TradingTime(int seconds)
	{
		// Accepts 0 to 604800 seconds, both inclusive.
		if(seconds > TimeSpan.FromDays(7).TotalSeconds || seconds < 0)
		{
			throw new ArgumentException("Number of seconds must be less or equal to total seconds in a week", nameof(seconds));
		}

		var time = TimeSpan.FromSeconds(seconds);

		var days = (int)time.TotalDays;
		// Whole days from the start of the week map onto DayOfWeek, where 0 is Sunday. 90000
		// seconds is 1 day and 3600 seconds, so Monday at 01:00.
		DayOfWeek = (DayOfWeek) days;
		Time = time - TimeSpan.FromDays(days);
	}

	/// <summary>
	/// Day of week in case of seasonal schedule
	/// </summary>
	public DayOfWeek DayOfWeek { get; }

	/// <summary>
	/// Time at the day
	/// </summary>
	public TimeSpan Time { get; }
}
