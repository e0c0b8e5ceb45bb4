/*
 * Builds the title collection for the main chart panel by delegating to the long factory with a
 * fixed spot prices flag. It adds no logic beyond fixing that argument.
 */
using Core.Container;

using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Panels.Indicators;
using Mobile.ViewModels.Chart.Panels.ScalePrecision;

namespace Mobile.ViewModels.Chart.Panels.Title
{
    [Core.Container.Export(
        nonSharedType: typeof(IMainPanelTitleCollectionViewModelFactory)
    )]
    public class MainPanelTitleCollectionViewModelFactory
        : IMainPanelTitleCollectionViewModelFactory
    {
        private readonly IPanelTitleCollectionViewModelLongFactory _panelTitleCollectionViewModelLongFactory;

        public MainPanelTitleCollectionViewModelFactory(
            IPanelTitleCollectionViewModelLongFactory panelTitleCollectionViewModelLongFactory)
        {
            _panelTitleCollectionViewModelLongFactory = panelTitleCollectionViewModelLongFactory;
        }

        public IPanelTitleCollectionViewModel Create(
            IPanelContext panelContext,
            IUIThreadIndicatorInstanceRepository uiThreadIndicatorInstanceRepository)
        {
            // The literal true is addSpotPricesTitle. The live collection then shows the spot
            // prices title only while the chart is in crosshair mode, and preview charts still get
            // the empty collection.
            return _panelTitleCollectionViewModelLongFactory.Create(
                true,
                panelContext,
                uiThreadIndicatorInstanceRepository);
        }
    }
}
