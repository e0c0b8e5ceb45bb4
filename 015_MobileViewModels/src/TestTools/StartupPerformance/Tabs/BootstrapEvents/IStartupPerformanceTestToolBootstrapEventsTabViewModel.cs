/*
 * The bootstrap events tab: a measure-list tab that adds nothing beyond being observable and
 * disposable.
 */
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.TestTools.StartupPerformance.Tabs.BootstrapEvents
{
	public interface IStartupPerformanceTestToolBootstrapEventsTabViewModel : IViewModel, INotifyPropertyChanged, IStartupPerformanceTestToolTabViewModel, IDisposable
	{
	}
}
