/*
 * Picks which title collection a panel gets. Preview-sized charts receive an empty collection, and
 * every other size receives a live collection wired with the indicator title factory and the spot
 * prices title factory. The spot prices flag and the repository pass through unchanged.
 */
using System;
using Core.Container;

using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Panels.Indicators;

namespace Mobile.ViewModels.Chart.Panels.Title
{
    [Core.Container.Export(
        nonSharedType: typeof(IPanelTitleCollectionViewModelLongFactory)
    )]
    public class PanelTitleCollectionViewModelLongFactory
        : IPanelTitleCollectionViewModelLongFactory
    {
        private readonly IIndicatorTitleViewModelFactory _indicatorTitleViewModelFactory;

        /// <summary>
        /// Injected delegate that the live collection calls to build a spot prices title for its
        /// panel.
        /// </summary>
        private readonly Func<IPanelContext, ISpotPricesTitleViewModel>
            _spotPricesTitleViewModelFactory;

        public PanelTitleCollectionViewModelLongFactory(
            IIndicatorTitleViewModelFactory indicatorTitleViewModelFactory,
            Func<IPanelContext, ISpotPricesTitleViewModel> spotPricesTitleViewModelFactory)
        {
            _indicatorTitleViewModelFactory = indicatorTitleViewModelFactory;
            _spotPricesTitleViewModelFactory = spotPricesTitleViewModelFactory;
        }

        public IPanelTitleCollectionViewModel Create(
            bool addSpotPricesTitle,
            IPanelContext panelContext,
            IUIThreadIndicatorInstanceRepository uiThreadIndicatorInstanceRepository)
        {
            // ChartSize is read only once, at creation; the collection type chosen here is not
            // revisited afterwards.
            return panelContext.ChartContext.ChartSize == ChartSize.Preview
                ? new PanelTitleEmptyCollectionViewModel()
                : new PanelTitleLiveCollectionViewModel(
                    addSpotPricesTitle,
                    panelContext,
                    uiThreadIndicatorInstanceRepository,
                    _indicatorTitleViewModelFactory,
                    _spotPricesTitleViewModelFactory);
        }
    }
}
