/*
 * Keeps an observable list of indicator line view models in step with an indicator instance
 * repository. The constructor subscribes to the repository's added and removed events, then builds
 * lines for the instances already in it. Each instance gives one line view model per data series,
 * pairing the series with the line that matches its line type in the instance's metadata. Dispose
 * detaches both handlers but leaves the lines already in the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Mobile.AlgoModel.Extensions;
using Mobile.Domain.Repositories.Collections;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.ViewModels.Chart.Panels.Indicators
{
	[Export(InstanceKind.Transient, typeof(IIndicatorLineCollectionViewModel))]
	public class IndicatorLineCollectionViewModel : IIndicatorLineCollectionViewModel, IDisposable
	{
		private readonly IUIThreadIndicatorInstanceRepository _indicatorInstanceRepository;

		private readonly IIndicatorLineViewModelFactory _indicatorLineViewModelFactory;

		public ObservableCollectionWithAsserts<IIndicatorLineViewModel> IndicatorLines { get; }

		public IndicatorLineCollectionViewModel(IUIThreadIndicatorInstanceRepository indicatorInstanceRepository, IIndicatorLineViewModelFactory indicatorLineViewModelFactory)
		{
			_indicatorInstanceRepository = indicatorInstanceRepository;
			_indicatorLineViewModelFactory = indicatorLineViewModelFactory;
			IndicatorLines = new ObservableCollectionWithAsserts<IIndicatorLineViewModel>();
			// The handlers are attached before the existing instances are loaded, and they stay
			// attached to the repository until Dispose runs.
			_indicatorInstanceRepository.Instances.ItemsAdded += OnIndicatorInstancesAdded;
			_indicatorInstanceRepository.Instances.ItemsRemoved += OnIndicatorInstancesRemoved;
			AddLines(_indicatorInstanceRepository.Instances);
		}

		private void OnIndicatorInstancesRemoved(IEnumerable<IUIThreadIndicatorInstance> removedInstances)
		{
			foreach (IUIThreadIndicatorInstance removedInstance in removedInstances)
			{
				// Instances are matched by reference, so this finds every line of the removed
				// instance, one per data series. An instance with no lines removes nothing.
				// ToArray takes a snapshot before the list is changed.
				IIndicatorLineViewModel[] items = (from l in IndicatorLines
					where removedInstance == l.IndicatorInstance
					select l).ToArray();
				IndicatorLines.RemoveRange(items);
			}
		}

		private void OnIndicatorInstancesAdded(IEnumerable<IUIThreadIndicatorInstance> addedInstances)
		{
			AddLines(addedInstances);
		}

		private void AddLines(IEnumerable<IUIThreadIndicatorInstance> uiIndicatorInstances)
		{
			// ToArray runs the lazy iterator, so every factory call finishes before a single
			// AddRange. For example, instances with 3 and 2 series add 5 lines at once.
			IIndicatorLineViewModel[] collection = uiIndicatorInstances.SelectMany(CreateLineViewModels).ToArray();
			IndicatorLines.AddRange(collection);
		}

		private IEnumerable<IIndicatorLineViewModel> CreateLineViewModels(IUIThreadIndicatorInstance uiIndicatorInstance)
		{
			foreach (Mobile.Domain.DataSeries.IndicatorDataSeries dataSeries in uiIndicatorInstance.DataSeries)
			{
				// The line is looked up for each series by its line type, using the instance's
				// settings metadata.
				Mobile.AlgoModel.UIThreadLine line = uiIndicatorInstance.Lines.GetLineByLineType(dataSeries.LineType, uiIndicatorInstance.Settings.Metadata);
				yield return _indicatorLineViewModelFactory.Create(dataSeries, line, uiIndicatorInstance);
			}
		}

		public void Dispose()
		{
			_indicatorInstanceRepository.Instances.ItemsAdded -= OnIndicatorInstancesAdded;
			_indicatorInstanceRepository.Instances.ItemsRemoved -= OnIndicatorInstancesRemoved;
		}
	}
}
