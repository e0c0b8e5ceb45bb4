/*
 * Base tab that shows a fixed collection of performance measures as a list of row view models. The
 * total elapsed time is summed in the constructor, so a parent can sort tabs before any rows
 * exist. The rows themselves are created only when Initialize is called, which then raises a
 * property change for bindings. Dispose disposes whatever rows were created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Tools.Application.Instrumentation.Performance;
using Core.Tools.Extensions;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Base.Tabs;

namespace Mobile.ViewModels.TestTools.StartupPerformance
{
	public class StartupPerformanceTestToolTabViewModelBase : TabViewModel, IStartupPerformanceTestToolTabViewModel
	{
		private readonly IPerformanceMeasureViewModelFactory _performanceMeasureViewModelFactory;
		private readonly IReadOnlyCollection<IPerformanceMeasure> _performanceMeasures;

		public StartupPerformanceTestToolTabViewModelBase(string title,
		                                                  string analyticScreenId,
		                                                  IReadOnlyCollection<IPerformanceMeasure> performanceMeasures,
		                                                  IPerformanceMeasureViewModelFactory performanceMeasureViewModelFactory)
		{
			Title = title;
			AnalyticScreenId = analyticScreenId;
			_performanceMeasures = performanceMeasures;
			_performanceMeasureViewModelFactory = performanceMeasureViewModelFactory;
			// Starts as an empty array, so bindings and Dispose see a non-null sequence before
			// Initialize runs.
			ContainerMeasures = Array.Empty<IPerformanceMeasureViewModel>();
			TotalElapsedSeconds = _performanceMeasures.Sum((measure) => measure.TotalElapsedSeconds);
		}

		public override string AnalyticScreenId { get; }

		public override string Title { get; }

		public void Initialize()
		{
			// ToArray creates the rows once. Without it, each enumeration would build new view
			// models that Dispose could not reach.
			ContainerMeasures = _performanceMeasures.Select(_performanceMeasureViewModelFactory.Create)
			                                        .ToArray();
			RaisePropertyChanged(nameof(ContainerMeasures));
		}

		public double TotalElapsedSeconds { get; }

		public IEnumerable<IPerformanceMeasureViewModel> ContainerMeasures { get; private set; }

		public override void Dispose()
		{
			ContainerMeasures.DisposeAll();
			base.Dispose();
		}
	}
}
