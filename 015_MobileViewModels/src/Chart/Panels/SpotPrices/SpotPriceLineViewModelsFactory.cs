/*
 * Builds a spot price line wrapper for a given spot price type and panel. It passes along the
 * UI-thread price line view model factory injected into this factory, which holds no other state.
 */
using Core.Container;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Chart.Panels.Lines;
using Mobile.ViewModels.Chart.Panels.Lines.PriceLine;
using Mobile.ViewModels.Chart.Context;

namespace Mobile.ViewModels.Chart.Panels.SpotPrices
{
    [Core.Container.Export(
        nonSharedType: typeof(ISpotPriceLineViewModelsFactory)
    )]
    public class SpotPriceLineViewModelsFactory : ISpotPriceLineViewModelsFactory
    {
        private readonly IUIThreadPriceLineViewModelFactory _priceLineViewModelFactory;

        public SpotPriceLineViewModelsFactory(
            IUIThreadPriceLineViewModelFactory priceLineViewModelFactory)
        {
            _priceLineViewModelFactory = priceLineViewModelFactory;
        }

        public ISpotPriceLineViewModelWrapper CreateSpotPriceLineViewModel(
            SpotPriceType spotPriceType,
            IPanelContext panelContext)
        {
            // Each call returns a new wrapper, and nothing is cached or reused between calls.
            return new SpotPriceLineViewModelWrapper(
                spotPriceType,
                panelContext,
                _priceLineViewModelFactory);
        }
    }
}
