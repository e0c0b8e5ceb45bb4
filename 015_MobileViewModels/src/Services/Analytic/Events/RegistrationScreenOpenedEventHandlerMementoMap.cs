/*
 * Maps the single IsFirstOpening property under its own name, with a getter and a setter, so the
 * mapper can read and write it.
 */
using Core.Mapper.Configuration;

namespace Mobile.ViewModels.Services.Analytic.Events
{
	public class RegistrationScreenOpenedEventHandlerMementoMap : ClassMap<RegistrationScreenOpenedEventHandlerMemento>
	{
		public RegistrationScreenOpenedEventHandlerMementoMap()
		{
			Map(nameof(RegistrationScreenOpenedEventHandlerMemento.IsFirstOpening),
				memento => memento.IsFirstOpening,
				(memento, value) => memento.IsFirstOpening = value);
		}
	}
}
