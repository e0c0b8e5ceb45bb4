/*
 * Registers UserTimeOffsetMemento's TimeOffset with the mapper under the key "TimeOffset", read
 * and written through lambdas.
 */
using Core.Mapper;
using Core.Mapper.Configuration;
using System;
namespace Mobile.Infrastructure.Services.Time;
public class UserTimeOffsetMementoMap:ClassMap<UserTimeOffsetMemento>
{
	public UserTimeOffsetMementoMap()
	{
		Map<TimeSpan>("TimeOffset",x=>x.TimeOffset,(x,value)=>x.TimeOffset=value);
	}
}
