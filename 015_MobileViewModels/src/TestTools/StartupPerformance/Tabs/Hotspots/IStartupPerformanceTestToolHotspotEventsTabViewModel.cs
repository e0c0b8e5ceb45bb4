/*
 * The hotspots tab, a measure-list tab that is also observable and disposable.
 */
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.TestTools.StartupPerformance.Tabs.Hotspots
{
	public interface IStartupPerformanceTestToolHotspotEventsTabViewModel : IViewModel, INotifyPropertyChanged, IStartupPerformanceTestToolTabViewModel, IDisposable
	{
	}
}
