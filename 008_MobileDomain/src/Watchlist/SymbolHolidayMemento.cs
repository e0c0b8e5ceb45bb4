/*
 * Persisted holiday for a symbol, with a name, recurrence flag, time-zone id and a start and
 * optional end time.
 */
namespace Mobile.Domain.Watchlist
{
	using Core.Mapper.Configuration;
	using System;

	public class SymbolHolidayMemento
    {
		public string Name { get; set; } = string.Empty;

		public bool IsRecurring { get; set; }

		public string ScheduledTimeZoneId { get; set; } = string.Empty;

		public DateTime StartTimeInUtc { get; set; }

		public DateTime? EndTimeInUtc {  get; set; }
	}

	internal class SymbolHolidayMementoMap : ClassMap<SymbolHolidayMemento>
	{
		public SymbolHolidayMementoMap()
		{
			Map(t => t.Name, (t, value) => t.Name = value);
			Map(t => t.IsRecurring, (t, value) => t.IsRecurring = value);
			Map(t => t.ScheduledTimeZoneId, (t, value) => t.ScheduledTimeZoneId = value);
			// Start and end are read under the keys StartTime and EndTime and converted to UTC on
			// load; a null end stays null.
			Map(t => t.StartTimeInUtc, "StartTime", (t, value) => t.StartTimeInUtc = value.ToUniversalTime());
			Map(t => t.EndTimeInUtc, "EndTime", (t, value) => t.EndTimeInUtc = value?.ToUniversalTime());
		}
	}
}
