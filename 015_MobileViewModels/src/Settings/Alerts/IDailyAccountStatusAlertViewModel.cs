namespace Mobile.ViewModels.Settings.Alerts
{
	/// <summary>
	/// The daily account status alert; shown with its push switch only.
	/// </summary>
	public interface IDailyAccountStatusAlertViewModel : IPushAndEmailAlertViewModel
	{
	}
}
