/*
 * A singleton factory that creates one PerformanceMeasureViewModel per measure passed in. It hands
 * every instance the same navigation service and details factory, so each row can open its own
 * details page.
 */
using System;
using Core.Container;
using Core.Tools.Application.Instrumentation.Performance;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.TestTools.StartupPerformance
{
	[Export(InstanceKind.Singleton, typeof(IPerformanceMeasureViewModelFactory))]
	public class PerformanceMeasureViewModelFactory : IPerformanceMeasureViewModelFactory
	{
		private readonly Func<IPerformanceMeasure, IPerformanceMeasureDetailsViewModel> _detailsViewModelFactory;
		private readonly INavigationService _navigationService;

		public PerformanceMeasureViewModelFactory([NotNull] INavigationService navigationService,
		                                          [NotNull] Func<IPerformanceMeasure, IPerformanceMeasureDetailsViewModel> detailsViewModelFactory)
		{
			_navigationService = navigationService;
			_detailsViewModelFactory = detailsViewModelFactory;
		}

		public IPerformanceMeasureViewModel Create(IPerformanceMeasure performanceMeasure)
		{
			// Each call returns a new instance that the caller must dispose, as the tab base does
			// through DisposeAll.
			return new PerformanceMeasureViewModel(performanceMeasure, _navigationService, _detailsViewModelFactory);
		}
	}
}
