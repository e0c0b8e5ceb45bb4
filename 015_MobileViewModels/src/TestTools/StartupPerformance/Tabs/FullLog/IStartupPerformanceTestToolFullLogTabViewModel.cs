/*
 * The full log tab: instead of measure rows it offers the whole log as one string, together with a
 * title, an analytics id and Initialize.
 */
using Mobile.ViewModels.Base.Tabs;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.TestTools.StartupPerformance.Tabs.FullLog
{
	public interface IStartupPerformanceTestToolFullLogTabViewModel : IViewModel, INotifyPropertyChanged, ITabViewModel, IDisposable, IStartupPerformanceTabViewModel
	{
		string AnalyticScreenId { get; }
		string Title { get; }
		void Initialize();
		string FullLog { get; }
	}
}
