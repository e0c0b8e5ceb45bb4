/*
 * Persisted record of when the deprecated-OS warning was last shown, where null means never. The
 * map registers LastShownTime by name, with a getter and a setter, for the persistence mapper.
 */
using System;
using Core.Mapper.Configuration;
using Mobile.Domain.Persistence;

namespace Mobile.Infrastructure.Services.DeprecatedOsWarning;

public class LastTimeDeprecatedWarningWasShownMemento: IRootMemento
{
	public DateTime? LastShownTime { get; set; }
}

public class LastTimeDeprecatedWarningWasShownMementoMap: ClassMap<LastTimeDeprecatedWarningWasShownMemento>
{
	public LastTimeDeprecatedWarningWasShownMementoMap()
	{
		Map(nameof(LastTimeDeprecatedWarningWasShownMemento.LastShownTime), memento => memento.LastShownTime, (memento, value) => memento.LastShownTime = value);
	}
}
