namespace Mobile.ViewModels.Settings.Alerts
{
	/// <summary>
	/// The switch for statements sent by e-mail; the subtitle tells whether it is on.
	/// </summary>
	public interface IEmailStatementSettingViewModel : IEmailAlertViewModel
	{
		string Subtitle { get; }
	}
}
