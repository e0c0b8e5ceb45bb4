/*
 * Contract for the current trade account's notification settings: a sequence of email alerts and a
 * sequence of margin call email alerts.
 */
using System.Linq;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Settings.Alerts
{
	public interface ICurrentTradeAccountNotificationsSettingsViewModel : IViewModel, INotifyPropertyChanged, IDisposable
	{
		System.Collections.Generic.IEnumerable<IEmailAlertViewModel> Alerts { get; }
		System.Collections.Generic.IEnumerable<IMarginCallEmailAlertViewModel> MarginCallAlerts { get; }
	}
}
