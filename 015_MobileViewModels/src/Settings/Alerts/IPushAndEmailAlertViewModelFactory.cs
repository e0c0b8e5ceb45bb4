using System;
using Mobile.Domain.CId.EmailAlerts;

namespace Mobile.ViewModels.Settings.Alerts
{
	/// <summary>
	/// Makes the view model of one alert; the platform supplies the implementation.
	/// </summary>
	public interface IPushAndEmailAlertViewModelFactory
	{
		IPushAndEmailAlertViewModel CreateAlertViewModel(ICIdEmailAlert alert, Func<string> titleGetter);

		IPushAndEmailAlertViewModel CreateStopOutAlertViewModel(ICIdEmailAlert alert);

		IDailyAccountStatusAlertViewModel CreateDailyAccountStatusAlertViewModel(ICIdEmailAlert alert);

		IMarginCallEmailAlertViewModel CreateMarginCallAlertViewModel(CIdMarginCall notification, ICIdEmailAlert alert, Func<string> titleGetter);
	}
}
