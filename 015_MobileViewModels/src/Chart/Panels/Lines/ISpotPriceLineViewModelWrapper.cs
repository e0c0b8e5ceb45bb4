/*
 * Declares a disposable holder that pairs a UI-thread price line view model with a nullable double
 * Value.
 */
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Chart.Symbol;
using Mobile.ViewModels.Chart.ValueSources;
using System;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Panels.Lines.PriceLine;

namespace Mobile.ViewModels.Chart.Panels.Lines
{
	public interface ISpotPriceLineViewModelWrapper : IDisposable
	{
		IUIThreadPriceLineViewModel UIThreadPriceLineViewModel { get; }
		double? Value { get; }
	}
}
