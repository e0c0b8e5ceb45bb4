/*
 * Builds the Android view models for the alert rows of the settings. Seven of the injected
 * services go unchanged to every view model made. The daily account status notification service
 * goes only to the daily status row. The factory holds no other state, so each call returns a new
 * view model for the alert given. The stop-out row is a plain alert with a fixed title getter. The
 * margin-call row also takes the margin-call notification, so its title can follow that
 * notification.
 */
using System;
using Core.Container;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Async;
using Mobile.Domain.CId.EmailAlerts;
using Mobile.Domain.Connection;
using Mobile.Domain.EmailAlerts;
using Mobile.Domain.Localization;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Settings.Alerts;
using Mobile.ViewModels.ValueSources;

namespace Mobile.Droid.ViewModels.Settings.Alerts
{
	/// <summary>
	/// Makes the Android view models of the alert rows: a plain e-mail and push alert, the stop-out
	/// alert, the daily account status (push only) and one margin-call level.
	/// </summary>
	[Export(typeof(IPushAndEmailAlertViewModelFactory))]
	public class DroidPushAndEmailAlertViewModelFactory : IPushAndEmailAlertViewModelFactory
	{
		private readonly ICurrentCultureService _currentCultureService;
		private readonly ISingularAsyncOperationFactory _singularAsyncOperationFactory;
		private readonly ICIdEmailAlertRepository _cIdEmailAlertRepository;
		private readonly ICIdLoggedInUserService _cIdLoggedInUserService;
		private readonly ISendEmailValueSourceFactory _sendEmailValueSourceFactory;
		private readonly Func<ICurrentAccountIsSharedWithMeValueSource> _currentAccountIsSharedWithMeValueSourceFactory;
		private readonly IBuildConfiguration _buildConfiguration;
		private readonly IDailyAccountStatusAlertNotificationService _dailyAccountStatusAlertNotificationService;

		public DroidPushAndEmailAlertViewModelFactory(
			ICurrentCultureService currentCultureService,
			ISingularAsyncOperationFactory singularAsyncOperationFactory,
			ICIdEmailAlertRepository cIdEmailAlertRepository,
			ICIdLoggedInUserService cIdLoggedInUserService,
			ISendEmailValueSourceFactory sendEmailValueSourceFactory,
			Func<ICurrentAccountIsSharedWithMeValueSource> currentAccountIsSharedWithMeValueSourceFactory,
			IBuildConfiguration buildConfiguration,
			IDailyAccountStatusAlertNotificationService dailyAccountStatusAlertNotificationService)
		{
			_currentCultureService = currentCultureService;
			_singularAsyncOperationFactory = singularAsyncOperationFactory;
			_cIdEmailAlertRepository = cIdEmailAlertRepository;
			_cIdLoggedInUserService = cIdLoggedInUserService;
			_sendEmailValueSourceFactory = sendEmailValueSourceFactory;
			_currentAccountIsSharedWithMeValueSourceFactory = currentAccountIsSharedWithMeValueSourceFactory;
			_buildConfiguration = buildConfiguration;
			_dailyAccountStatusAlertNotificationService = dailyAccountStatusAlertNotificationService;
		}

		/// <summary>
		/// The title is passed as a function, not a string, so the view model can read it again
		/// later. MarginCallEmailAlertViewModel does this when it refreshes its title.
		/// </summary>
		public IPushAndEmailAlertViewModel CreateAlertViewModel(ICIdEmailAlert alert, Func<string> titleGetter)
		{
			return new EmailAlertViewModel(_currentCultureService, alert, _singularAsyncOperationFactory, _cIdEmailAlertRepository, _cIdLoggedInUserService,
				_sendEmailValueSourceFactory, _currentAccountIsSharedWithMeValueSourceFactory, _buildConfiguration, titleGetter);
		}

		public IPushAndEmailAlertViewModel CreateStopOutAlertViewModel(ICIdEmailAlert alert)
		{
			// Reuses the plain alert path. The lambda reads the localized stop-out text each time
			// it is called, not once here.
			return CreateAlertViewModel(alert, () => MobileStrings.EmailAlerts_StopOut);
		}

		public IDailyAccountStatusAlertViewModel CreateDailyAccountStatusAlertViewModel(ICIdEmailAlert alert)
		{
			// Unlike the other rows, this one takes no title getter but receives the daily status
			// notification service.
			return new DailyAccountStatusAlertViewModel(_currentCultureService, alert, _singularAsyncOperationFactory, _cIdEmailAlertRepository, _cIdLoggedInUserService,
				_sendEmailValueSourceFactory, _currentAccountIsSharedWithMeValueSourceFactory, _buildConfiguration, _dailyAccountStatusAlertNotificationService);
		}

		public IMarginCallEmailAlertViewModel CreateMarginCallAlertViewModel(CIdMarginCall notification, ICIdEmailAlert alert, Func<string> titleGetter)
		{
			// The notification comes before the alert in this constructor, unlike the factory
			// method's parameter order.
			return new MarginCallEmailAlertViewModel(_currentCultureService, notification, alert, _singularAsyncOperationFactory, _cIdEmailAlertRepository,
				_cIdLoggedInUserService, _sendEmailValueSourceFactory, _currentAccountIsSharedWithMeValueSourceFactory, _buildConfiguration, titleGetter);
		}
	}
}
