using System;
using System.Collections.Generic;

namespace Mobile.ViewModels.Chart.Trades
{
	/// <summary>
	/// Everything on a panel that can be dragged along the price axis (positions, pending orders,
	/// their prototypes, price alerts), kept on the main thread.
	/// </summary>
	public interface IMainThreadChartPriceScrollableCollectionViewModel : IDisposable
	{
		IEnumerable<IChartPriceScrollableViewModel> Items { get; }
	}
}
