using System;
using System.ComponentModel;

namespace Mobile.ViewModels.Settings.Alerts
{
	/// <summary>
	/// One alert row of the alerts tab with its e-mail switch.
	/// </summary>
	public interface IEmailAlertViewModel : INotifyPropertyChanged, IDisposable
	{
		string Title { get; }

		bool IsEmailNotificationsEnabled { get; set; }

		bool IsEnabled { get; }
	}
}
