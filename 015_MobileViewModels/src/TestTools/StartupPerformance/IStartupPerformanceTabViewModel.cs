/*
 * A startup performance tab with an explicit Initialize step.
 */
using Mobile.ViewModels.Base.Tabs;

namespace Mobile.ViewModels.TestTools.StartupPerformance
{
	public interface IStartupPerformanceTabViewModel : ITabViewModel
	{
		void Initialize();
	}
}
