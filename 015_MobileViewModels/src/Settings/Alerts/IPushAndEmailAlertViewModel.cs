namespace Mobile.ViewModels.Settings.Alerts
{
	/// <summary>
	/// An alert row with both an e-mail and a push switch.
	/// </summary>
	public interface IPushAndEmailAlertViewModel : IEmailAlertViewModel
	{
		bool IsPushNotificationsEnabled { get; set; }

		bool IsEmailNotificationsEnabledChangeable { get; }
	}
}
