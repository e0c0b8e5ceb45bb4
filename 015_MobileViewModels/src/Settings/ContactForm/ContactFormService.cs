/*
 * Sends the contact form and opens the privacy policy. SendAsync creates a fresh service from the
 * factory on every call, attaches the text from the app log to the user's email and description,
 * and returns that service's Result unchanged. OpenPrivacyPolicy localizes the configured link
 * before passing it to the browser service.
 */
using System.Threading.Tasks;
using Core.Container;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Instrumentation.IntelligenceLogging;
using Mobile.Domain.Instrumentation.Log;
using Mobile.Domain.Localization;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Services.Browser;
using Core.Tools.Tasks;

namespace Mobile.ViewModels.Settings.ContactForm
{
	[Export(typeof(IContactFormService))]
	public class ContactFormService : IContactFormService
	{
		private readonly IBrowserService _browserService;
		private readonly IBuildConfiguration _buildConfiguration;
		private readonly IObdaViaServiceFactory _obdaViaServiceFactory;
		private readonly ILinkLocalizationService _linkLocalizationService;
		private readonly ILogService _logService;

		public ContactFormService(IObdaViaServiceFactory obdaViaServiceFactory,
			IBrowserService browserService, ILinkLocalizationService linkLocalizationService, 
			ILogServiceProvider logServiceProvider, IBuildConfiguration buildConfiguration)
		{
			_obdaViaServiceFactory = obdaViaServiceFactory;
			_browserService = browserService;
			_linkLocalizationService = linkLocalizationService;
			_buildConfiguration = buildConfiguration;

			// The log service is fetched once at construction and reused for every send.
			_logService = logServiceProvider.GetLogService();
		}

		public async Task<Result> SendAsync(string email, string description)
		{
			var obdaViaService = _obdaViaServiceFactory.Create();
			// Logs are read at send time, so they include entries written up to the moment the
			// user sends.
			var logs = GetLogs();
			return await obdaViaService.SendContactFormAsync(email, description, logs);
		}

		public void OpenPrivacyPolicy()
		{
			_browserService.OpenBrowser(_linkLocalizationService.FormatLinkWithLanguage(_buildConfiguration.NewPrivacyPolicyLink), MobileStrings.PrivacyPolicy);
		}

		private string GetLogs()
		{
			return _logService.GetLogs();
		}
	}
}
