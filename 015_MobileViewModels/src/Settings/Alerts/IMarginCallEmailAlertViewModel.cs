namespace Mobile.ViewModels.Settings.Alerts
{
	/// <summary>
	/// The alert of one margin-call level.
	/// </summary>
	public interface IMarginCallEmailAlertViewModel : IPushAndEmailAlertViewModel
	{
	}
}
