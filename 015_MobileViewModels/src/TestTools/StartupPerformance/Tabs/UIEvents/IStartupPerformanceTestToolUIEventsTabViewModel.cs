/*
 * The UI events tab, likewise a measure-list tab that is observable and disposable.
 */
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.TestTools.StartupPerformance.Tabs.UIEvents
{
	public interface IStartupPerformanceTestToolUIEventsTabViewModel : IViewModel, INotifyPropertyChanged, IStartupPerformanceTestToolTabViewModel, IDisposable
	{
	}
}
