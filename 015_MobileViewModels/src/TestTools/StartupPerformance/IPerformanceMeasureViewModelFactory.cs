/*
 * Wraps one IPerformanceMeasure in a row view model for the startup performance lists.
 */
using System;
using Core.Tools.Application.Instrumentation.Performance;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.TestTools.StartupPerformance
{
	public interface IPerformanceMeasureViewModelFactory
	{
		IPerformanceMeasureViewModel Create(IPerformanceMeasure performanceMeasure);
	}
}
