/*
 * Creates the disposable spot price line wrapper for one spot price type on a given panel context.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Panels.Lines.PriceLine;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Chart.Panels.Lines;
using Mobile.ViewModels.Chart.Context;

namespace Mobile.ViewModels.Chart.Panels.SpotPrices
{
    public interface ISpotPriceLineViewModelsFactory
    {
        ISpotPriceLineViewModelWrapper CreateSpotPriceLineViewModel(SpotPriceType spotPriceType, IPanelContext panelContext);
    }
}
