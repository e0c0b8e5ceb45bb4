/*
 * Registers all three UserTimeOffsetMismatchMemento properties with the mapper, each keyed by its
 * property name and read and written through a getter and a setter lambda.
 */
using System;
using Core.Mapper.Configuration;
using Core.Tools;
using Mobile.Domain.Persistence;
namespace Mobile.Infrastructure.Services.Time;
public class UserTimeOffsetMismatchMementoMap:ClassMap<UserTimeOffsetMismatchMemento>
{
	public UserTimeOffsetMismatchMementoMap()
	{
		// Keys come from nameof, so renaming a property changes the key that stored data is
		// matched by.
		Map<bool>(nameof(UserTimeOffsetMismatchMemento.IsDoNotShowAgainPressed),memento=>memento.IsDoNotShowAgainPressed,(memento,value)=>memento.IsDoNotShowAgainPressed=value);
		Map<DateTime>(nameof(UserTimeOffsetMismatchMemento.LastDeclinedDateTime),memento=>memento.LastDeclinedDateTime,(memento,value)=>memento.LastDeclinedDateTime=value);
		Map<TimeSpan>(nameof(UserTimeOffsetMismatchMemento.LastDetectedLocalTimeOffset),memento=>memento.LastDetectedLocalTimeOffset,(memento,value)=>memento.LastDetectedLocalTimeOffset=value);
	}
}
