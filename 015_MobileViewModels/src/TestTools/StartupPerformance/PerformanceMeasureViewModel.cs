/*
 * Wraps one performance measure for display. The constructor copies the measure's name, kind,
 * timings and levels, formats the elapsed time, and names the thread of its root measure. Its
 * command uses the injected factory to build a details view model from the same measure and pushes
 * it onto the navigation stack. Dispose releases that command before the base view model.
 */
using System;
using Core.Binding;
using Core.Binding.Core;
using Core.Tools.Application.Instrumentation.Performance;
using Core.Tools.Extensions;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.TestTools.StartupPerformance
{
	public class PerformanceMeasureViewModel : ViewModel, IPerformanceMeasureViewModel
	{
		private readonly Func<IPerformanceMeasure, IPerformanceMeasureDetailsViewModel> _detailsViewModelFactory;
		private readonly INavigationService _navigationService;
		private readonly IPerformanceMeasure _performanceMeasure;

		public PerformanceMeasureViewModel(IPerformanceMeasure performanceMeasure,
		                                   INavigationService navigationService,
		                                   Func<IPerformanceMeasure, IPerformanceMeasureDetailsViewModel> detailsViewModelFactory)
		{
			_performanceMeasure = performanceMeasure;
			_navigationService = navigationService;
			_detailsViewModelFactory = detailsViewModelFactory;
			Title = performanceMeasure.Name;
			Kind = performanceMeasure.Kind;
			TotalElapsedSeconds = performanceMeasure.TotalElapsedSeconds;
			Percents = performanceMeasure.TotalTimePercentage;
			LevelWithChildren = performanceMeasure.LevelWithChildren;
			OwnLevel = performanceMeasure.OwnLevel;
			// Seconds are scaled to milliseconds with at most one decimal, and the percentage gets
			// at most two; for example 0.01234 s and 5.678 give "12.3 ms (5.68%)". A null Percents
			// formats as empty text, giving "12.3 ms (%)".
			TotalElapsedTimeFormatted = string.Format("{0:0.#} ms ({1:0.##}%)",
			                                          TotalElapsedSeconds * 1000d,
			                                          Percents);
			ShowDetailsCommand = new MobileRelayCommand(
			                                            ShowDetails);

			var rootMeasure = performanceMeasure.RootMeasure;
			Thread = GetThreadInfo(rootMeasure);
		}

		public PerformanceEventLevel LevelWithChildren { get; }

		public PerformanceEventLevel OwnLevel { get; }

		public double? Percents { get; }

		public double TotalElapsedSeconds { get; }

		public PerformanceEventKind Kind { get; }

		public string Title { get; }

		public string Thread { get; }

		public string TotalElapsedTimeFormatted { get; }

		public IMobileCommand ShowDetailsCommand { get; }

		private static string GetThreadInfo(IRootPerformanceMeasure rootMeasure)
		{
			// With no root measure the thread text is blank. Otherwise the thread name is shown,
			// falling back to the numeric thread id when the name is null.
			return rootMeasure == null ? string.Empty : rootMeasure.ThreadName ?? rootMeasure.ThreadId.ToString();
		}

		private void ShowDetails()
		{
			_navigationService.Push(_detailsViewModelFactory(_performanceMeasure));
		}

		public override void Dispose()
		{
			ShowDetailsCommand.Dispose();
			base.Dispose();
		}
	}
}
