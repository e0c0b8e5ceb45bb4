/*
 * Shows the daily account status alert notification.
 */
using System;

namespace Mobile.ViewModels.Settings.Alerts
{
	public interface IDailyAccountStatusAlertNotificationService
	{
		void Show();
	}
}
