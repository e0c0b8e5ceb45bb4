/*
 * Reuses PerCtidMementoBaseMap for the per-Ctid last-login memento without adding mappings of its
 * own.
 */
using Core.Mapper.Configuration;

namespace Mobile.ViewModels.Persistence.Mementoes
{
	using Mobile.Domain.Persistence;
	using Mobile.ViewModels.Persistence.Mementoes;

	public class LastLoggedInUserInformationPerCtidMementoMap : PerCtidMementoBaseMap<LastLoggedInUserInformationPerCtidMemento, LastLoggedInUserInformationMemento>
	{
	}
}
