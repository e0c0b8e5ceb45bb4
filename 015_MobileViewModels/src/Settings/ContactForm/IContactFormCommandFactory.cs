/*
 * Builds a new contact form command.
 */
using Mobile.Domain.Application.Configuration;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Settings.ContactForm
{
	public interface IContactFormCommandFactory
	{
		IContactFormCommand Create();
	}
}
