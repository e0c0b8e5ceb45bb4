/*
 * Stores IsFirstOpening, which is true in a new memento until a value is set.
 */
using Mobile.Domain.Persistence;

namespace Mobile.ViewModels.Services.Analytic.Events
{
	public class RegistrationScreenOpenedEventHandlerMemento : IRootMemento
	{
		public bool IsFirstOpening { get; set; } = true;
	}
}
