/*
 * A single shared exported factory that returns a new UIThreadPriceLineViewModel for each price
 * value source and panel context, keeping no state of its own.
 */
using Core.Container;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Chart.Context;

namespace Mobile.ViewModels.Chart.Panels.Lines.PriceLine
{
	[Export(InstanceKind.Single, typeof(IUIThreadPriceLineViewModelFactory))]
	public class UIThreadPriceLineViewModelFactory : IUIThreadPriceLineViewModelFactory
	{
		public IUIThreadPriceLineViewModel Create(IValueSource<double?> priceValueSource, IPanelContext panelContext)
		{
			return new UIThreadPriceLineViewModel(priceValueSource, panelContext);
		}
	}
}
