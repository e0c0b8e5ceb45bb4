/*
 * Builds a price line for one spot price type of the chart's symbol and keeps the previous value.
 * The constructor creates its own SpotPriceValueSource, subscribes, reads the first value, and
 * passes the same source to the price line view model, so both follow the same invalidations.
 * Dispose unsubscribes and then disposes the source and the price line.
 */
using System;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Panels.Lines.PriceLine;
using Mobile.ViewModels.Chart.Symbol;
using Mobile.ViewModels.Chart.ValueSources;

namespace Mobile.ViewModels.Chart.Panels.Lines
{
	public class SpotPriceLineViewModelWrapper : ISpotPriceLineViewModelWrapper, IDisposable
	{
		private readonly SpotPriceValueSource _spotPriceValueSource;

		private double? _currentValue;

		public IUIThreadPriceLineViewModel UIThreadPriceLineViewModel { get; }

		public double? Value => UIThreadPriceLineViewModel.Price;

		/// <summary>
		/// This stays null until the first invalidation.
		/// </summary>
		public double? PreviousValue { get; private set; }

		public SpotPriceLineViewModelWrapper(SpotPriceType spotPriceType, IPanelContext panelContext, IUIThreadPriceLineViewModelFactory priceLineViewModelFactory)
		{
			IChartSymbolWrapper symbolWrapper = panelContext.ChartContext.SymbolWrapper;
			_spotPriceValueSource = new SpotPriceValueSource(spotPriceType, symbolWrapper);
			_spotPriceValueSource.Invalidated += OnSpotPriceValueSourceInvalidated;
			_currentValue = _spotPriceValueSource.Value;
			UIThreadPriceLineViewModel = priceLineViewModelFactory.Create(_spotPriceValueSource, panelContext);
		}

		private void OnSpotPriceValueSourceInvalidated()
		{
			// For example, values of 1.10 and then 1.12 leave PreviousValue at 1.10.
			PreviousValue = _currentValue;
			_currentValue = _spotPriceValueSource.Value;
		}

		public void Dispose()
		{
			_spotPriceValueSource.Invalidated -= OnSpotPriceValueSourceInvalidated;
			_spotPriceValueSource.Dispose();
			UIThreadPriceLineViewModel.Dispose();
		}
	}
}
