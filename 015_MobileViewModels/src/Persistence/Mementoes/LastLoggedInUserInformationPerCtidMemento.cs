/*
 * Specializes PerCtidMementoBase for LastLoggedInUserInformationMemento entries, adding no members
 * of its own.
 */
using Mobile.Domain.Persistence;

namespace Mobile.ViewModels.Persistence.Mementoes
{
	public class LastLoggedInUserInformationPerCtidMemento : PerCtidMementoBase<LastLoggedInUserInformationMemento>
	{
	}
}
