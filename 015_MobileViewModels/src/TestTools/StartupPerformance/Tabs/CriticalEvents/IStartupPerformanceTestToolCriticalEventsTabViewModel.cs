/*
 * The critical events tab, a measure-list tab that is also observable and disposable.
 */
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.TestTools.StartupPerformance.Tabs.CriticalEvents
{
	public interface IStartupPerformanceTestToolCriticalEventsTabViewModel : IViewModel, INotifyPropertyChanged, IStartupPerformanceTestToolTabViewModel, IDisposable
	{
	}
}
