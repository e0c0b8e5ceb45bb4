using Mobile.ViewModels.Base.Tabs;

namespace Mobile.ViewModels.Settings.Alerts
{
	/// <summary>
	/// The alerts tab of the settings; the platform registers its implementation.
	/// </summary>
	public interface IAlertsSettingsTabViewModel : ITabViewModel
	{
	}
}
