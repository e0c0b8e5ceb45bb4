/*
 * Builds a relay command that opens the contact form page only while the build enables the
 * contact-developer feature; the execute guard and the can-execute check both read that flag, and
 * IsVisible exposes the same flag to the view.
 */
using Mobile.Domain.Application.Configuration;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Settings.ContactForm
{
	public class ContactFormCommand : MobileRelayCommand, IContactFormCommand
	{
		private readonly IBuildConfiguration _buildConfiguration;

		public ContactFormCommand(IBuildConfiguration buildConfiguration, INavigationService navigationService)
		: base(() =>
		{
			if (!buildConfiguration.IsContactDeveloperFeatureEnabled)
			{
				return;
			}
			
			navigationService.Push(typeof(ContactFormViewModel));
		},() => buildConfiguration.IsContactDeveloperFeatureEnabled)
		{
			_buildConfiguration = buildConfiguration;
		}

		public bool IsVisible => _buildConfiguration.IsContactDeveloperFeatureEnabled;
		
	}
}
