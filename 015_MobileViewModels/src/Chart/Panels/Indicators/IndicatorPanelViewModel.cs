/*
 * A chart panel that shows one indicator group. It passes most of its dependencies to the
 * PanelViewModel base and adds the wiring for the group. Construction scales to fit, adds the
 * group's current indicators, reads the stored height percentage and copies it to the resizing
 * value, then subscribes to indicator additions, removals and height changes. Scale-to-fit
 * delegates to the Y transformation calculation service, passing this panel. A height set on the
 * panel is posted to the main thread for the indicator service to store, while heights reported by
 * the group are read back into HeightPercentageFromStorage. Dispose detaches all three handlers
 * before the base is disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Core.Tools.Performance;
using Core.Tools.Threading.Dispatcher;
using Mobile.AlgoModel.Indicators.Settings;
using Mobile.Domain.Repositories.Collections;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Context.ViewPort;
using Mobile.ViewModels.Chart.Crosshair;
using Mobile.ViewModels.Chart.Crosshair.Tool;
using Mobile.ViewModels.Chart.Crosshair.Tool.Formatter;
using Mobile.ViewModels.Chart.FullScreenChart;
using Mobile.ViewModels.Chart.Options;
using Mobile.ViewModels.Chart.Panels.ScalePrecision;
using Mobile.ViewModels.Chart.Panels.Title;
using Mobile.ViewModels.Chart.Services;

namespace Mobile.ViewModels.Chart.Panels.Indicators
{
	public class IndicatorPanelViewModel : PanelViewModel, IIndicatorPanelViewModel, IPanelViewModel, IDisposable
	{
		private readonly IIndicatorPanelYTransformationCalculationService _indicatorPanelYTransformationCalculationService;

		private readonly IMainThreadDispatcher _mainThreadDispatcher;

		private readonly IMainThreadIndicatorService _mainThreadIndicatorService;

		private readonly IUIThreadIndicatorGroup _uiThreadIndicatorGroup;

		public string Id { get; }

		/// <summary>
		/// This returns the first instance in the repository, or null while the repository is
		/// empty.
		/// </summary>
		public IUIThreadIndicatorInstance MainIndicatorInstance => UIThreadIndicatorInstanceRepository.Instances.FirstOrDefault();

		public IndicatorPanelViewModel(IChartContext chartContext, IUIThreadIndicatorGroup uiThreadIndicatorGroup, IViewPortController viewPortController, IDimensions dimensions, IPanelContextFactory panelContextFactory, Func<IChartContext, IChartOptionsViewModel> chartOptionsViewModelFactory, IIndicatorPanelYTransformationCalculationService indicatorPanelYTransformationCalculationService, Func<IThreadSafeChartContext, IPlotTypeViewModel> plotTypeViewModelFactory, Func<IVerticalSizeProvider> verticalSizeProviderFactory, ICrosshairPanelViewModelFactory crosshairPanelViewModelFactory, ICrosshairToolPanelViewModelFactory crosshairToolPanelViewModelFactory, IIndicatorPanelTitleCollectionViewModelFactory indicatorPanelTitleCollectionViewModelFactory, Func<IChartContext, IChartContextViewModel> chartContextViewModelFactory, Func<IUIThreadIndicatorInstanceRepository> uiThreadIndicatorInstanceRepositoryFactory, Func<IUIThreadIndicatorInstanceRepository, IIndicatorLineCollectionViewModel> indicatorLineCollectionViewModelFactory, Func<IUIThreadIndicatorInstanceRepository, IChartContext, IIndicatorPanelScalePrecisionValueSource> indicatorPanelScalePrecisionValueSourceFactory, IPriceDistanceFormatterFactory priceDistanceFormatterFactory, Func<IChartContext, IIsPeriodSeparatorsVisibleViewModel> isPeriodSeparatorsVisibleViewModelFactory, Func<Mobile.AlgoModel.DataManager.IUIThreadReadOnlyDataManager, IChartLoadingStatusViewModel> chartLoadingStatusViewModelFactory, IMainThreadIndicatorService mainThreadIndicatorService, IMainThreadDispatcher mainThreadDispatcher)
			: base(chartContext, dimensions, viewPortController, panelContextFactory, plotTypeViewModelFactory, verticalSizeProviderFactory, chartOptionsViewModelFactory, crosshairPanelViewModelFactory, crosshairToolPanelViewModelFactory, indicatorPanelTitleCollectionViewModelFactory, chartContextViewModelFactory, uiThreadIndicatorInstanceRepositoryFactory, indicatorLineCollectionViewModelFactory, (IUIThreadIndicatorInstanceRepository r, IChartContext c) => indicatorPanelScalePrecisionValueSourceFactory(r, c), null, priceDistanceFormatterFactory, isPeriodSeparatorsVisibleViewModelFactory, chartLoadingStatusViewModelFactory)
		{
			_uiThreadIndicatorGroup = uiThreadIndicatorGroup;
			_indicatorPanelYTransformationCalculationService = indicatorPanelYTransformationCalculationService;
			_mainThreadIndicatorService = mainThreadIndicatorService;
			_mainThreadDispatcher = mainThreadDispatcher;
			Id = uiThreadIndicatorGroup.Id;
			ScaleToFit();
			// Indicators already in the group are added here, before the events are subscribed, so
			// none of them is missed. AddIndicator and RemoveIndicator are inherited.
			OnIndicatorsAdded(_uiThreadIndicatorGroup.Indicators);
			UpdateHeightPercentage();
			// The resizing value starts from the stored height, so a resize begins at the group's
			// current height.
			HeightPercentageDuringResizing = HeightPercentageFromStorage;
			_uiThreadIndicatorGroup.Indicators.ItemsAdded += OnIndicatorsAdded;
			_uiThreadIndicatorGroup.Indicators.ItemsRemoved += OnIndicatorsRemoved;
			_uiThreadIndicatorGroup.HeightPercentageChanged += UpdateHeightPercentage;
		}

		public override IYTransformation GetYTransformationForScaleToFit()
		{
			// The Measure scope times the calculation and closes even if Calculate throws.
			using (SystemTrace.Measure())
			{
				return _indicatorPanelYTransformationCalculationService.Calculate(this);
			}
		}

		private void OnIndicatorsAdded(IReadOnlyCollection<UIThreadIndicatorSettings> newItems)
		{
			foreach (UIThreadIndicatorSettings newItem in newItems)
			{
				AddIndicator(newItem);
			}
		}

		/// <summary>
		/// Each removed settings object is handled on its own, in the order the event gives them.
		/// </summary>
		private void OnIndicatorsRemoved(IReadOnlyCollection<UIThreadIndicatorSettings> removedItems)
		{
			foreach (UIThreadIndicatorSettings removedItem in removedItems)
			{
				RemoveIndicator(removedItem);
			}
		}

		private void UpdateHeightPercentage()
		{
			// Within this class, this is the only place that sets the stored height, and it runs
			// at construction and on each HeightPercentageChanged event.
			HeightPercentageFromStorage = _uiThreadIndicatorGroup.HeightPercentage;
		}

		protected override void InternalSetHeightPercentage(decimal heightPercentage)
		{
			// The height is not stored locally here. It is queued on the main-thread dispatcher
			// under the given operation name, and the group is updated there by its Id.
			_mainThreadDispatcher.ExecuteAsync(delegate
			{
				_mainThreadIndicatorService.UpdateGroupHeightPercentage(_uiThreadIndicatorGroup.Id, heightPercentage);
			}, "IndicatorPanelViewModel.InternalSetHeightPercentage");
		}

		public override void Dispose()
		{
			// The handlers are detached before base disposal, so no group event reaches a panel
			// that is being torn down.
			_uiThreadIndicatorGroup.Indicators.ItemsAdded -= OnIndicatorsAdded;
			_uiThreadIndicatorGroup.Indicators.ItemsRemoved -= OnIndicatorsRemoved;
			_uiThreadIndicatorGroup.HeightPercentageChanged -= UpdateHeightPercentage;
			base.Dispose();
		}
	}
}
