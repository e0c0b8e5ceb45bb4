/*
 * Specializes the email-and-push alert row for the daily account status alert. It hands the base a
 * fixed localized title getter. After each settings send that the base completes, it shows a local
 * notification through the injected service if push is switched on. The base calls OnUpdatedFromUI
 * only after its awaited repository update returns without throwing, so a failed send shows no
 * notification.
 */
using System;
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
	public class DailyAccountStatusAlertViewModel : EmailAlertViewModel, IDailyAccountStatusAlertViewModel
	{
		private readonly IDailyAccountStatusAlertNotificationService _dailyAccountStatusAlertNotificationService;

		public DailyAccountStatusAlertViewModel(
			ICurrentCultureService currentCultureService,
			ICIdEmailAlert alert,
			ISingularAsyncOperationFactory singularAsyncOperationFactory,
			ICIdEmailAlertRepository cIdEmailAlertRepository,
			ICIdLoggedInUserService cIdLoggedInUserService,
			ISendEmailValueSourceFactory sendEmailValueSourceFactory,
			Func<ICurrentAccountIsSharedWithMeValueSource> currentAccountIsSharedWithMeValueSourceFactory,
			IBuildConfiguration buildConfiguration,
			IDailyAccountStatusAlertNotificationService dailyAccountStatusAlertNotificationService)
			: base(currentCultureService, alert, singularAsyncOperationFactory, cIdEmailAlertRepository, cIdLoggedInUserService, sendEmailValueSourceFactory, currentAccountIsSharedWithMeValueSourceFactory, buildConfiguration, () => MobileStrings.DailyEquityTitle)
		{
			_dailyAccountStatusAlertNotificationService = dailyAccountStatusAlertNotificationService;
		}

		protected override void OnUpdatedFromUI()
		{
			base.OnUpdatedFromUI();

			// This reads the push flag that was just sent, because the base reloads the flags from
			// the alert only after this hook returns.
			if (IsPushNotificationsEnabled)
			{
				_dailyAccountStatusAlertNotificationService.Show();
			}
		}
	}
}
