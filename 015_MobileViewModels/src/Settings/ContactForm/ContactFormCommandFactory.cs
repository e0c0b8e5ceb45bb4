/*
 * Container-exported factory that hands out new contact form commands, each sharing the build
 * configuration and navigation service injected once into the factory.
 */
using Core.Container;
using Mobile.Domain.Application.Configuration;
using Mobile.ViewModels.Services.Navigation;
using Core.Tools.Application.Instrumentation.Log;

namespace Mobile.ViewModels.Settings.ContactForm
{
	[Export(typeof(IContactFormCommandFactory))]
	public class ContactFormCommandFactory : IContactFormCommandFactory
	{
		private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(ContactFormCommandFactory));

		private readonly IBuildConfiguration _buildConfiguration;
		private readonly INavigationService _navigationService;
		
		public ContactFormCommandFactory(IBuildConfiguration buildConfiguration, INavigationService navigationService)
		{
			_buildConfiguration = buildConfiguration;
			_navigationService = navigationService;
			// Logs the feature flag once per factory construction, so the log shows whether the
			// commands it creates will be enabled and visible.
			_logger.Info($"Build configuration IsContactDeveloperFeatureEnabled: {_buildConfiguration.IsContactDeveloperFeatureEnabled}" );
		}
		
		public IContactFormCommand Create()
		{
			return new ContactFormCommand(_buildConfiguration, _navigationService);
		}
	}
}
