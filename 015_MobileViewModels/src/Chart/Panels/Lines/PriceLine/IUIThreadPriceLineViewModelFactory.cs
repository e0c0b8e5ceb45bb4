/*
 * Builds a UI-thread price line view model from a nullable price value source and its panel
 * context.
 */
using Core.Container;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Chart.Context;

namespace Mobile.ViewModels.Chart.Panels.Lines.PriceLine
{
	public interface IUIThreadPriceLineViewModelFactory
	{
		IUIThreadPriceLineViewModel Create(IValueSource<double?> priceValueSource, IPanelContext panelContext);
	}
}
