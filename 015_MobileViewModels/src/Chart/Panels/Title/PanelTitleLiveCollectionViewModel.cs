/*
 * Keeps a panel's title list in step with its indicators and chart mode by rebuilding the whole
 * list. A rebuild happens whenever indicators are added or removed, the indicator titles option
 * changes, or the chart mode is invalidated. Each rebuild first disposes and clears the existing
 * titles. It then adds a spot prices title when requested and in crosshair mode, followed by one
 * title per indicator instance when the titles option is on or the chart is in crosshair mode.
 * Dispose clears the titles and detaches all four handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Tools.Collections;
using Core.Tools.Extensions;
using Mobile.Domain.Chart;
using Mobile.Domain.Repositories.Collections;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Panels.Indicators;

namespace Mobile.ViewModels.Chart.Panels.Title
{
    public class PanelTitleLiveCollectionViewModel : IPanelTitleCollectionViewModel
    {
        private readonly bool _addSpotPricesTitle;
        private readonly IIndicatorTitleViewModelFactory _indicatorTitleViewModelFactory;
        private readonly IPanelContext _panelContext;
        private readonly Func<IPanelContext, ISpotPricesTitleViewModel> _spotPricesTitleViewModelFactory;
        private readonly IUIThreadIndicatorInstanceRepository _uiThreadIndicatorInstanceRepository;

        public PanelTitleLiveCollectionViewModel(
            bool addSpotPricesTitle,
            IPanelContext panelContext,
            IUIThreadIndicatorInstanceRepository uiThreadIndicatorInstanceRepository,
            IIndicatorTitleViewModelFactory indicatorTitleViewModelFactory,
            Func<IPanelContext, ISpotPricesTitleViewModel> spotPricesTitleViewModelFactory)
        {
            _addSpotPricesTitle = addSpotPricesTitle;
            _panelContext = panelContext;
            _uiThreadIndicatorInstanceRepository = uiThreadIndicatorInstanceRepository;
            _indicatorTitleViewModelFactory = indicatorTitleViewModelFactory;
            _spotPricesTitleViewModelFactory = spotPricesTitleViewModelFactory;

            Titles = new FastObservableCollection<IPanelTitleViewModel>();

            _uiThreadIndicatorInstanceRepository.Instances.ItemsAdded += RecreateItems;
            _uiThreadIndicatorInstanceRepository.Instances.ItemsRemoved += RecreateItems;
            _panelContext.ChartContext.ThreadSafeChartContext.ChartIndicatorTitlesOptionContext.ChangedInUiThread += RecreateItems;
            _panelContext.ChartContext.Mode.Invalidated += RecreateItems;

            // Builds the initial list so titles exist before any event fires.
            RecreateItems();
        }

        public FastObservableCollection<IPanelTitleViewModel> Titles { get; }

        /// <summary>
        /// Adapter for the repository's added and removed events. The changed instances are ignored
        /// because the list is rebuilt from the full repository.
        /// </summary>
        private void RecreateItems(IReadOnlyCollection<IUIThreadIndicatorInstance> instances)
        {
            RecreateItems();
        }

        private void RecreateItems()
        {
            DisposeAndClearItems();

            // When added, the spot prices title comes first in Titles, ahead of the indicator
            // titles.
            if (_addSpotPricesTitle && _panelContext.ChartContext.Mode.Value == ChartMode.Crosshair)
                Titles.Add(_spotPricesTitleViewModelFactory(_panelContext));

            // Crosshair mode forces indicator titles on. With the option off, crosshair mode still
            // adds one title per indicator, while any other mode adds none.
            if (_panelContext.ChartContext.ThreadSafeChartContext.ChartIndicatorTitlesOptionContext.UiThreadValue ||
                _panelContext.ChartContext.Mode.Value == ChartMode.Crosshair)
            {
                Titles.AddRange(_uiThreadIndicatorInstanceRepository.Instances.Select(
                    t => _indicatorTitleViewModelFactory.Create(
                        _panelContext,
                        t)));
            }
        }

        private void DisposeAndClearItems()
        {
            // Each title is disposed before the collection is cleared, since this collection
            // created and owns every title in it.
            Titles.DisposeAll();
            Titles.Clear();
        }

        public void Dispose()
        {
            DisposeAndClearItems();

            // Removes the same four handlers added in the constructor so the repository and chart
            // context stop calling this instance.
            _uiThreadIndicatorInstanceRepository.Instances.ItemsAdded -= RecreateItems;
            _uiThreadIndicatorInstanceRepository.Instances.ItemsRemoved -= RecreateItems;
            _panelContext.ChartContext.ThreadSafeChartContext.ChartIndicatorTitlesOptionContext.ChangedInUiThread -= RecreateItems;
            _panelContext.ChartContext.Mode.Invalidated -= RecreateItems;
        }
    }
}
