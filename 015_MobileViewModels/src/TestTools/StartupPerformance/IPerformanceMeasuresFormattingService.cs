/*
 * Turns one performance measure into its backtrace as text.
 */
using Core.Tools.Application.Instrumentation.Performance;

namespace Mobile.ViewModels.TestTools.StartupPerformance
{
	public interface IPerformanceMeasuresFormattingService
	{
		string FormatBacktrace(IPerformanceMeasure performanceMeasure);
	}
}
