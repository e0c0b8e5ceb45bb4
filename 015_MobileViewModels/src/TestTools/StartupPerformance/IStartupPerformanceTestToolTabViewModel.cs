/*
 * A startup performance tab that lists measure rows and gives a total elapsed time in seconds.
 */
using System.Collections.Generic;

namespace Mobile.ViewModels.TestTools.StartupPerformance
{
	public interface IStartupPerformanceTestToolTabViewModel : IStartupPerformanceTabViewModel
	{
		double TotalElapsedSeconds { get; }
		IEnumerable<IPerformanceMeasureViewModel> ContainerMeasures { get; }
	}
}
