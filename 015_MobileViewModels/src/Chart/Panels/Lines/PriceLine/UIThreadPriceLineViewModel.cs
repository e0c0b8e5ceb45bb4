/*
 * Exposes a nullable price from a value source to a price line view, together with the panel
 * context and the chart's colors view model. When the source is invalidated, it raises change
 * notifications for all properties, so Price is read again. Construction, invalidation handling
 * and Dispose all assert the UI thread, and Dispose detaches from the source.
 */
using Core.Tools.Threading.Asserts;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Colors;
using Mobile.ViewModels.Chart.Context;

namespace Mobile.ViewModels.Chart.Panels.Lines.PriceLine
{
	public class UIThreadPriceLineViewModel : ViewModel, IUIThreadPriceLineViewModel
	{
		private readonly IValueSource<double?> _priceValueSource;

		public IChartColorsForUIThreadViewModel ColorsViewModel { get; }

		public IPanelContext PanelContext { get; }

		public double? Price => _priceValueSource.Value;

		public UIThreadPriceLineViewModel(IValueSource<double?> priceValueSource, IPanelContext panelContext)
		{
			ThreadAssert.IsUI();
			_priceValueSource = priceValueSource;
			PanelContext = panelContext;
			_priceValueSource.Invalidated += OnValueSourceInvalidated;
			ColorsViewModel = panelContext.ChartContext.ColorsViewModel;
		}

		private void OnValueSourceInvalidated()
		{
			ThreadAssert.IsUI();
			RaiseAllPropertiesChanged();
		}

		public override void Dispose()
		{
			ThreadAssert.IsUI();
			_priceValueSource.Invalidated -= OnValueSourceInvalidated;
			base.Dispose();
		}
	}
}
