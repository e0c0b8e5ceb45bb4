/*
 * Stores the id of the last logged-in trader account as a root memento with one nullable member,
 * so "no account" can be stored, and maps that member.
 */
using Mobile.Domain.Persistence;

namespace Mobile.Infrastructure.Server.PersistingMechanism.Users
{
	public class LastLoggedInAccountMemento : IRootMemento
	{
		public long? CtidTraderAccountId { get; set; }
	}

	public class LastLoggedInAccountMementoMap : Core.Mapper.Configuration.ClassMap<LastLoggedInAccountMemento>
	{
		public LastLoggedInAccountMementoMap()
		{
			Map(m => m.CtidTraderAccountId, v => v.CtidTraderAccountId, v => v.CtidTraderAccountId);
		}
	}
}
