/*
 * Registers both dictionaries of LastLoggedUserMemento with the mapper by property name, getter
 * and setter, with no type converter, so their long keys are stored as they are.
 */
using Core.Mapper.Configuration;
using Mobile.Infrastructure.Server.PersistingMechanism.Users;

namespace Mobile.Infrastructure.Server.PersistingMechanism.Mappings
{
	public class LastLoggedUserMementoMap : ClassMap<LastLoggedUserMemento>
	{
		public LastLoggedUserMementoMap()
		{
			Map(nameof(LastLoggedUserMemento.LastLoggedAccountsPerCtid),
				t => t.LastLoggedAccountsPerCtid,
				(t, value) => t.LastLoggedAccountsPerCtid = value);

			Map(nameof(LastLoggedUserMemento.LastLoggedBrokerNamesPerCtid),
				t => t.LastLoggedBrokerNamesPerCtid,
				(t, value) => t.LastLoggedBrokerNamesPerCtid = value);
		}
	}
}
